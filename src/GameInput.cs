/*
 * Describes one game action as a set of pad conditions and tests a frame of gamepad data against
 * them. Setting a button, d-pad direction or analog threshold through its property also marks that
 * condition active, and conditions that were never set are ignored. isInputPressed returns true
 * when any active condition holds, so the conditions combine with OR. Static helpers shift touch
 * coordinates by half a unit on each axis.
 */
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Input;

namespace PSSRockBoshers
{
    public class GameInput
    {
        private GamePadButtons _button;

        public GamePadButtons button
        {
            get { return _button; }
            // Setting the value marks the condition active, and nothing clears that mark, so a
            // condition stays active once set.
            set { _button = value; buttonValid = true; }
        }

        private float _leftThumbX;

        public float leftThumbX
        {
            get { return _leftThumbX; }
            set { _leftThumbX = value; leftThumbXValid = true; }
        }

        private float _leftThumbY;

        public float leftThumbY
        {
            get { return _leftThumbY; }
            set { _leftThumbY = value; leftThumbYValid = true; }
        }

        private float _rightThumbX;

        public float rightThumbX
        {
            get { return _rightThumbX; }
            set { _rightThumbX = value; rightThumbXValid = true; }
        }

        private float _rightThumbY;

        public float rightThumbY
        {
            get { return _rightThumbY; }
            set { _rightThumbY = value; rightThumbYValid = true; }
        }

        /// <summary>
        /// Not read by isInputPressed, and it has no active flag.
        /// </summary>
        private int _actionFlag;

        public int actionFlag
        {
            get { return _actionFlag; }
            set { _actionFlag = value; }
        }

        private dpadinp _dpad;
        private bool dpadValid = false;

        public dpadinp dpad
        {
            get { return _dpad; }
            set { _dpad = value; dpadValid = true; }
        }

        private bool buttonValid = false;
        private bool leftThumbXValid = false;
        private bool leftThumbYValid = false;
        private bool rightThumbXValid = false;
        private bool rightThumbYValid = false;

        public enum dpadinp
        {
            dpad_up,
            dpad_right,
            dpad_down,
            dpad_left
        }

        public GameInput()
        {

        }
        
        public bool isInputPressed(GamePadData gamePadData)
        {
            bool inputPressed = false;
          
            // Only the direction stored in dpad is tested, against its matching GamePadButtons
            // flag.
            if (dpadValid)
            {
                // DPAD Up
                if (dpad == dpadinp.dpad_up)
                {
                    if (GamePadButtons.Up == (gamePadData.Buttons & GamePadButtons.Up)) { inputPressed = true; }
                }
                // DPAD Right
                if (dpad == dpadinp.dpad_right)
                {
                    if (GamePadButtons.Right == (gamePadData.Buttons & GamePadButtons.Right)) { inputPressed = true; }
                }
                // DPAD Down
                if (dpad == dpadinp.dpad_down)
                {
                    if (GamePadButtons.Down == (gamePadData.Buttons & GamePadButtons.Down)) { inputPressed = true; }
                }
                // DPAD Left
                if (dpad == dpadinp.dpad_left)
                {
                    if (GamePadButtons.Left == (gamePadData.Buttons & GamePadButtons.Left)) { inputPressed = true; }
                }
            }


            // Button
            if (buttonValid)
            {
                // button may hold several flags, and all of them must be held: Cross|Circle
                // matches only when both are down. A button of zero always matches, since zero AND
                // anything is zero.
                if (button == (gamePadData.Buttons & button))
                {
                    inputPressed = true;
                }
            }

            // Left Thumb X
            if (leftThumbXValid)
            {
                // The threshold's sign picks the direction: -0.5 fires when the stick reads below
                // -0.5, and 0.5 when it reads above 0.5. A threshold of exactly 0 takes the else
                // branch and fires on any positive reading.
                if (leftThumbX < 0)
                {
                    if (gamePadData.AnalogLeftX < leftThumbX) { inputPressed = true; }
                }
                else
                {
                    if (gamePadData.AnalogLeftX > leftThumbX) { inputPressed = true; }
                }
            }

            // Left Thumb Y
            if (leftThumbYValid)
            {
                if (leftThumbY < 0)
                {
                    // The reading is negated first, so a positive threshold fires on a negative
                    // AnalogLeftY: a reading of -0.8 becomes 0.8 and passes a threshold of 0.5.
                    if ((gamePadData.AnalogLeftY) * -1.0f < leftThumbY) { inputPressed = true; }
                }
                else
                {
                    if ((gamePadData.AnalogLeftY) * -1.0f > leftThumbY) { inputPressed = true; }
                }
            }

            // Right Thumb X
            if (rightThumbXValid)
            {
                if (rightThumbX < 0)
                {
                    // Same sign rule as the left stick X, applied to AnalogRightX.
                    if (gamePadData.AnalogRightX < rightThumbX) { inputPressed = true; }
                }
                else
                {
                    if (gamePadData.AnalogRightX > rightThumbX) { inputPressed = true; }
                }
            }

            // Right Thumb Y
            if (rightThumbYValid)
            {
                if (rightThumbY < 0)
                {
                    // Same negated comparison as the left stick Y, applied to AnalogRightY.
                    if ((gamePadData.AnalogRightY) * -1.0f < rightThumbY) { inputPressed = true; }
                }
                else
                {
                    if ((gamePadData.AnalogRightY) * -1.0f > rightThumbY) { inputPressed = true; }
                }
            }
            // Every active check runs even after one passes, and the result is true if any of them
            // passed.
            return inputPressed;
        }

        // Adjusts the centre at which the touch input is taken:
        // 0.5f is added to both axes.

        public static float getTouchX(TouchData touchData)
        {
            // Example: a raw X of -0.5 becomes 0.0, and 0.5 becomes 1.0.
            return touchData.X + 0.5f;
        }

        public static float getTouchY(TouchData touchData)
        {
            return touchData.Y + 0.5f;
        }

    }
}

/*
 * Static helpers sharing one lazily created System.Random: GetRandomInt returns a non-negative
 * int, and GetRandomFloat returns a value from 0 up to but not including 1.
 */
using System;

namespace PSSRockBoshers.GameData
{
    public class RandomNumber
    {
        private static System.Random m_RandomNumberGenerator = null;

        public static int GetRandomInt()
        {
            if ( null == m_RandomNumberGenerator )
            {
                m_RandomNumberGenerator = new System.Random();
            }

            return m_RandomNumberGenerator.Next();
        }

        public static float GetRandomFloat()
        {
            if ( null == m_RandomNumberGenerator )
            {
                m_RandomNumberGenerator = new System.Random();
            }

            return (float)m_RandomNumberGenerator.NextDouble();
        }
    }
}

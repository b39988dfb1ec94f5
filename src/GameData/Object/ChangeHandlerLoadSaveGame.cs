/*
 * Restores saved progress and settings by reading the save file front to back as one fixed binary
 * record and handing every value to the game state singleton. The record holds seven arrays of 100
 * four-byte entries: best times as floats, then six int arrays indexed by level. Nineteen single
 * ints follow, for 2876 bytes in all. Nothing in the file is tagged or keyed, so each value is
 * identified only by its position, and the reads must keep exactly this order. When no save file
 * exists the method returns without changing the game state.
 */
using System;
using System.IO;
using Sce.PlayStation.Core;

namespace PSSRockBoshers.GameData.Object
{
    public class ChangeHandlerLoadSaveGame : IChangeHandler
    {
        public void handleChange(Room.RoomObjectInstance roomObjInst, ObjectChangeInstance objChangeInst)
        {
            // With no save file the method does nothing, so the game state keeps whatever values
            // it already holds, such as those set by a reset.
            if (System.IO.File.Exists("/Documents/savegame.dat") == true)
            {
                // The using block disposes the stream however the method leaves, including through
                // an exception thrown by a read or a setter.
                using (FileStream file = System.IO.File.Open("/Documents/savegame.dat", System.IO.FileMode.Open))
                {
                    if (file != null)
                    {
                        // Bytes 0 to 399 hold one four-byte float per level index 0 to 99, read in
                        // the machine's byte order by BitConverter. For example, level 3's best
                        // time starts at offset 12.
                        for ( int cnt=0 ; cnt<100 ; ++cnt )
                        {
                            // Each read fills a fresh four-byte buffer, and BitConverter converts
                            // it starting at index 0.
                            byte[] bytes = new byte[sizeof(float)];
                            file.Read(bytes, 0, sizeof(float));
                            float fBestTime = System.BitConverter.ToSingle(bytes, 0);
                            GameState.getInstance().setBestLevelTime(cnt, fBestTime);
                        }
                        // Bytes 400 to 799 hold one int per level for setIsBestLevelTime; level n
                        // starts at offset 400 + 4n, so level 10 is at 440.
                        for ( int cnt=0 ; cnt<100 ; ++cnt )
                        {
                            byte[] bytes = new byte[sizeof(int)];
                            file.Read(bytes, 0, sizeof(int));
                            int nIsBestTime = System.BitConverter.ToInt32(bytes, 0);
                            GameState.getInstance().setIsBestLevelTime(cnt, nIsBestTime);
                        }
                        // Bytes 800 to 1199 hold the per-level values passed to setLevelUnlocked,
                        // level n at 800 + 4n.
                        for ( int cnt=0 ; cnt<100 ; ++cnt )
                        {
                            byte[] bytes = new byte[sizeof(int)];
                            file.Read(bytes, 0, sizeof(int));
                            int nLevelUnlocked = System.BitConverter.ToInt32(bytes, 0);
                            GameState.getInstance().setLevelUnlocked(cnt, nLevelUnlocked);
                        }
                        // Bytes 1200 to 1599 feed setSpecialPickUp1, one int per level in index
                        // order.
                        for ( int cnt=0 ; cnt<100 ; ++cnt )
                        {
                            byte[] bytes = new byte[sizeof(int)];
                            file.Read(bytes, 0, sizeof(int));
                            int nSpecialPickUp1 = System.BitConverter.ToInt32(bytes, 0);
                            GameState.getInstance().setSpecialPickUp1(cnt, nSpecialPickUp1);
                        }
                        // Bytes 1600 to 1999 feed setSpecialPickUp2 in the same layout.
                        for ( int cnt=0 ; cnt<100 ; ++cnt )
                        {
                            byte[] bytes = new byte[sizeof(int)];
                            file.Read(bytes, 0, sizeof(int));
                            int nSpecialPickUp2 = System.BitConverter.ToInt32(bytes, 0);
                            GameState.getInstance().setSpecialPickUp2(cnt, nSpecialPickUp2);
                        }
                        // Bytes 2000 to 2399 feed setSpecialPickUp3 in the same layout.
                        for ( int cnt=0 ; cnt<100 ; ++cnt )
                        {
                            byte[] bytes = new byte[sizeof(int)];
                            file.Read(bytes, 0, sizeof(int));
                            int nSpecialPickUp3 = System.BitConverter.ToInt32(bytes, 0);
                            GameState.getInstance().setSpecialPickUp3(cnt, nSpecialPickUp3);
                        }
                        // Bytes 2400 to 2799 feed setLevelFinished; this is the last per-level
                        // array, and the single values start right after it.
                        for ( int cnt=0 ; cnt<100 ; ++cnt )
                        {
                            byte[] bytes = new byte[sizeof(int)];
                            file.Read(bytes, 0, sizeof(int));
                            int nLevelFinished = System.BitConverter.ToInt32(bytes, 0);
                            GameState.getInstance().setLevelFinished(cnt, nLevelFinished);
                        }
                        // The single ints start at offset 2800, each four bytes after the previous
                        // one. First-play-through is at 2800, completed game at 2804, SFX volume
                        // at 2808 and music volume at 2812.
                        byte[] yesbytes = new byte[sizeof(int)];
                        file.Read(yesbytes, 0, sizeof(int));
                        int n1stPlay = System.BitConverter.ToInt32(yesbytes, 0);
                        GameState.getInstance().setFirstPlayThrough(n1stPlay);
                        // The buffer is replaced before every read, so no bytes carry over from
                        // one value to the next.
                        yesbytes = new byte[sizeof(int)];
                        file.Read(yesbytes, 0, sizeof(int));
                        int nFinishedGame = System.BitConverter.ToInt32(yesbytes, 0);
                        GameState.getInstance().setCompletedGame(nFinishedGame);
                        yesbytes = new byte[sizeof(int)];
                        file.Read(yesbytes, 0, sizeof(int));
                        int nSfxVol = System.BitConverter.ToInt32(yesbytes, 0);
                        GameState.getInstance().setSFXVolume(nSfxVol);
                        yesbytes = new byte[sizeof(int)];
                        file.Read(yesbytes, 0, sizeof(int));
                        int nMusicVol = System.BitConverter.ToInt32(yesbytes, 0);
                        GameState.getInstance().setMusicVolume(nMusicVol);
                        // The ammo counts and selected weapon follow: rocket at 2816, laser at
                        // 2820, pistol at 2824, zombie mine at 2828 and selected weapon index at
                        // 2832.
                        yesbytes = new byte[sizeof(int)];
                        file.Read(yesbytes, 0, sizeof(int));
                        int nRocketAmmo = System.BitConverter.ToInt32(yesbytes, 0);
                        GameState.getInstance().setRocketAmmo(nRocketAmmo);
                        yesbytes = new byte[sizeof(int)];
                        file.Read(yesbytes, 0, sizeof(int));
                        int nLaserAmmo = System.BitConverter.ToInt32(yesbytes, 0);
                        GameState.getInstance().setLaserAmmo(nLaserAmmo);
                        yesbytes = new byte[sizeof(int)];
                        file.Read(yesbytes, 0, sizeof(int));
                        int nPistolAmmo = System.BitConverter.ToInt32(yesbytes, 0);
                        GameState.getInstance().setPistolAmmo(nPistolAmmo);
                        yesbytes = new byte[sizeof(int)];
                        file.Read(yesbytes, 0, sizeof(int));
                        int nZombieMineAmmo = System.BitConverter.ToInt32(yesbytes, 0);
                        GameState.getInstance().setZombieMineAmmo(nZombieMineAmmo);
                        yesbytes = new byte[sizeof(int)];
                        file.Read(yesbytes, 0, sizeof(int));
                        int nSelectedWeaponIndex = System.BitConverter.ToInt32(yesbytes, 0);
                        GameState.getInstance().setSelectedWeaponIndex(nSelectedWeaponIndex);
                        // Ten game counters close the record, and counter k starts at 2832 + 4k.
                        // Counter 1 is therefore at 2836 and counter 10 at 2872, so the record
                        // ends at byte 2876.
                        yesbytes = new byte[sizeof(int)];
                        file.Read(yesbytes, 0, sizeof(int));
                        int nGameCounter1 = System.BitConverter.ToInt32(yesbytes, 0);
                        GameState.getInstance().setGameCounter1(nGameCounter1);
                        yesbytes = new byte[sizeof(int)];
                        file.Read(yesbytes, 0, sizeof(int));
                        int nGameCounter2 = System.BitConverter.ToInt32(yesbytes, 0);
                        GameState.getInstance().setGameCounter2(nGameCounter2);
                        yesbytes = new byte[sizeof(int)];
                        file.Read(yesbytes, 0, sizeof(int));
                        int nGameCounter3 = System.BitConverter.ToInt32(yesbytes, 0);
                        GameState.getInstance().setGameCounter3(nGameCounter3);
                        yesbytes = new byte[sizeof(int)];
                        file.Read(yesbytes, 0, sizeof(int));
                        int nGameCounter4 = System.BitConverter.ToInt32(yesbytes, 0);
                        GameState.getInstance().setGameCounter4(nGameCounter4);
                        yesbytes = new byte[sizeof(int)];
                        file.Read(yesbytes, 0, sizeof(int));
                        int nGameCounter5 = System.BitConverter.ToInt32(yesbytes, 0);
                        GameState.getInstance().setGameCounter5(nGameCounter5);
                        yesbytes = new byte[sizeof(int)];
                        file.Read(yesbytes, 0, sizeof(int));
                        int nGameCounter6 = System.BitConverter.ToInt32(yesbytes, 0);
                        GameState.getInstance().setGameCounter6(nGameCounter6);
                        yesbytes = new byte[sizeof(int)];
                        file.Read(yesbytes, 0, sizeof(int));
                        int nGameCounter7 = System.BitConverter.ToInt32(yesbytes, 0);
                        GameState.getInstance().setGameCounter7(nGameCounter7);
                        yesbytes = new byte[sizeof(int)];
                        file.Read(yesbytes, 0, sizeof(int));
                        int nGameCounter8 = System.BitConverter.ToInt32(yesbytes, 0);
                        GameState.getInstance().setGameCounter8(nGameCounter8);
                        yesbytes = new byte[sizeof(int)];
                        file.Read(yesbytes, 0, sizeof(int));
                        int nGameCounter9 = System.BitConverter.ToInt32(yesbytes, 0);
                        GameState.getInstance().setGameCounter9(nGameCounter9);
                        yesbytes = new byte[sizeof(int)];
                        file.Read(yesbytes, 0, sizeof(int));
                        int nGameCounter10 = System.BitConverter.ToInt32(yesbytes, 0);
                        // Moving, adding or removing any read here shifts the meaning of every
                        // later value, so the layout must stay in step with whatever writes this
                        // file.
                        GameState.getInstance().setGameCounter10(nGameCounter10);
                    }
                }
            }
        }
    }
}

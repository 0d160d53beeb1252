/*
 * Writes and reads XML save slots in a per-platform directory chosen in Start. Saving gathers each
 * registered indexer's objects by uniqueId, adds the loaded-level list under one fixed key,
 * serializes the result and writes a 960x540 PNG beside it. Loading runs as a coroutine: it resets
 * the game, reloads the listed levels, waits for the scene loader and then hands each object its
 * data. Slot listing counts slot0 to slot5 only when both XML and PNG exist.
 */
using Aperture.IO;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using UnityEngine;


public class SaveGameData : MonoBehaviour
{
    /// <summary>
    /// Source of SaveObject entries for both saving and loading, filled through addIndexer.
    /// </summary>
    private List<SaveObjectIndexer> indexerList = new List<SaveObjectIndexer>();

    private string saveDir = string.Empty;

    private string saveDirLinuxOld = string.Empty;

    /// <summary>
    /// Shared by save, load and slot listing; each sets it before use, and readSaveFiles leaves it
    /// on the last slot checked.
    /// </summary>
    private string savePath = string.Empty;

    /// <summary>
    /// Six entries created in Awake and refreshed in place by readSaveFiles.
    /// </summary>
    private SaveFile[] saveFiles = new SaveFile[6];

    public Camera menuScreenshotCam;

    public bool _guiChecking;
    
    /// <summary>
    /// True only inside an autosave call. It chooses which camera saveScreenShot renders from.
    /// </summary>
    private bool _autosave = false;

    /// <summary>
    /// Set by any caught failure in the current save or load. It picks the final log line and, on
    /// load, whether object data is applied.
    /// </summary>
    private bool error;

    static CallBackDelegate cw;

    public void Awake()
    {
        // Registered in Awake so other components can reach it from their Start.
        Manager.saveGameData = this;
        for (int i = 0; i < saveFiles.Length; i++)
        {
            saveFiles[i] = new SaveFile();
        }
    }

    public void Start()
    {
        // Each desktop player uses a per-user directory; any other platform saves under the data
        // folder. On Linux, HOME gives the new location, and the old ApplicationData location is
        // the fallback when HOME is unset or empty.
        if (Application.platform == RuntimePlatform.WindowsPlayer)
        {
            saveDir = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + @"\Daedalic Entertainment\Journey of a Roach\Savegames\";
        }
        else if (Application.platform == RuntimePlatform.OSXPlayer)
        {
            saveDir = Environment.GetFolderPath(Environment.SpecialFolder.Personal) + @"/Library/Application Support/Zallelia Entertainment/Journey of a Roach/Savegames";
        }
        else if (Application.platform == RuntimePlatform.LinuxPlayer)
        {            
            saveDirLinuxOld = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + @"/Zallelia Entertainment/Journey of a Roach/Savegames";

            saveDir = Environment.GetEnvironmentVariable("HOME");
            if (saveDir != null && saveDir != string.Empty)
            {
                saveDir += @"/.local/share/Zallelia Entertainment/Journey of a Roach/Savegames";
            }
            else
            {
                saveDir = saveDirLinuxOld;
            }
        }
        else
        {
            saveDir = Application.dataPath + "/save";
        }

        if (!Directory.Exists(saveDir))
        {
            // On Linux, an existing old directory is moved instead of creating a new one. If the
            // move fails, saving keeps using the old directory.
            bool continueFolderCreation = true;

            // it's a Linux build and old save path exists
            if(Application.platform == RuntimePlatform.LinuxPlayer && Directory.Exists(saveDirLinuxOld))
            {
                continueFolderCreation = false;
                if (!tryToMoveLinuxSavegames(saveDirLinuxOld, saveDir))
                {
                    saveDir = saveDirLinuxOld;
                }
            }

            if (continueFolderCreation)
            {
                Directory.CreateDirectory(saveDir);
            }
        }
    }

    public void addIndexer(SaveObjectIndexer inIndexer)
    {
        indexerList.Add(inIndexer);
    }

    public void resetIndexer()
    {
        // Walks backwards so RemoveAt does not shift unchecked entries. Every indexer except
        // main_indexer is dropped.
        for (int i = indexerList.Count - 1; i >= 0; i--)
        {
            if (indexerList[i].indexerName != "main_indexer")
            {
                indexerList.RemoveAt(i);
            }
        }
    }

    public void saveGame(string inSlot, bool inAutosave = false)
    {
        _autosave = inAutosave;
        Manager.logger.info("Saving game...", this);
        Manager.state = Gamestate.SAVELOAD;

        // inSlot is used as the file name as given, so readSaveFiles lists only saves named slot0
        // to slot5.
        savePath = saveDir + "/" + inSlot + ".xml";

        SaveGameObject saveGameObject = new SaveGameObject();
        error = false;

        Manager.logger.info("Fetching objects...", this);

        foreach (SaveObjectIndexer currentIndexer in indexerList)
        {
            foreach (SaveObject currentSave in currentIndexer.gatheredData)
            {
                // Any exception for one object, including a null from the ISavableObject cast or a
                // failing Add, flags the save but the loop carries on.
                try
                {
                    saveGameObject.data.Add(currentSave.uniqueId, (currentSave.objectReference as ISavableObject).getSaveObject());
                }
                catch (Exception e)
                {
                    error = true;
                    // Building the message touches gameObject, which throws when the reference is
                    // missing; the inner catch then logs a generic line.
                    try
                    {
                        Manager.logger.error(currentSave.objectReference.gameObject.name + "(" + currentSave.objectReference.GetType() + ") could not be saved. -> " + e, this);
                        Debug.LogError(currentSave.objectReference.gameObject.name + "(" + currentSave.objectReference.GetType() + ") could not be saved.");
                    }
                    catch
                    {
                        Manager.logger.error("Missing save reference.", this);
                        Debug.LogError("Missing save reference. Try updateing indexer (" + currentIndexer.indexerName + ").");
                    }
                }
            }
        }


        // Save loaded Levels

        Manager.logger.info("Objects fetched. Fetching levels...", this);

        SaveData levelList = new SaveData();
        foreach (KeyValuePair<string, bool> pair in Manager.sceneLoader.getLoadedLevelsList())
        {
            levelList.addData(pair.Key, pair.Value);
        }

        // Stored among the object ids under a fixed key so loading can find it.
        saveGameObject.data.Add("loadedLevelList", levelList);

        Manager.logger.info("Levels fetched.", this);

        try
        {
            Manager.logger.info("Start serializing...", this);
            XmlSerializer serializer = new XmlSerializer(typeof(SaveGameObject));
            TextWriter writer = new StreamWriter(savePath);
            serializer.Serialize(writer, saveGameObject);
            writer.Dispose();
            writer.Close();
            Manager.logger.info("Serializing done. Saving screenshot...");

            // readSaveFiles shows this creation time as the slot's time, so it is set explicitly
            // to the save moment.
            File.SetCreationTime(savePath, DateTime.Now);

            // The screenshot is written only after serialization succeeds, and a failure in either
            // step lands in the same catch.
            saveScreenShot(saveDir + "/" + inSlot + ".png");
        }
        catch (Exception e)
        {
            Manager.logger.error("Error while serializing. (" + e.ToString() + ")");
            error = true;
        }

        if (error)
        {
            Manager.logger.error("Error while saving. Watch log for details.", this);
        }
        else
        {
            Manager.logger.info("Game successfully saved.", this);
        }

        _autosave = false;
        // State returns to Manager.previousState whether or not the save failed.
        Manager.state = Manager.previousState;
    }


    public void loadGame(string inSlot)
    {
        loadGame(inSlot, () => { });
    }

    public void loadGame(string inSlot, CallBackDelegate callback)
    {
        Manager.logger.info("Loading game...", this);
        Manager.state = Gamestate.SAVELOAD;

        // Loading continues over several frames in SaveGameLoader, and this call returns at once.
        StartCoroutine(SaveGameLoader(inSlot, callback));
    }

    public bool hasSaveGame()
    {
        readSaveFiles();
        for (int i = 0; i < saveFiles.Length; i++)
        {
            if (saveFiles[i].used)
            {
                return true;
            }
        }
        return false;
    }

    public bool hasSaveGame(int inSlotIndex)
    {
        readSaveFiles();
        // inSlotIndex must lie in 0 to 5, the length of saveFiles.
        if (saveFiles[inSlotIndex].used)
        {
            return true;
        }
        return false;
    }

    public SaveFile[] getSavedGames()
    {
        readSaveFiles();
        return saveFiles;
    }

    private IEnumerator SaveGameLoader(string inSlot, CallBackDelegate callback)
    {
        Manager.resetGame();

        SaveGameObject loadedData = new SaveGameObject();
        savePath = saveDir + "/" + inSlot + ".xml";
        error = false;

        try
        {
            using (XmlReader xr = XmlReader.Create(savePath))
            {
                XmlSerializer serializer = new XmlSerializer(typeof(SaveGameObject));
                loadedData = (SaveGameObject)serializer.Deserialize(xr);
            }
        }
        catch (Exception e)
        {
            Manager.logger.error("Error while deserializing. (" + e.ToString() + ")");
            error = true;
        }

        // LevelLoader
        try
        {
            SaveData levelsToLoad;
            if (loadedData.data.TryGetValue("loadedLevelList", out levelsToLoad))
            {
                foreach (KeyValuePair<string, object> entry in levelsToLoad.data)
                {
                    // Only levels saved as true are loaded additively; the stored value is an
                    // object and is cast back to bool.
                    if ((bool)entry.Value)
                    {
                        Manager.sceneLoader.loadLevelAdditiv(entry.Key);
                    }
                }
            }
        }
        catch
        {
            error = true;
            Manager.logger.error("Error while loading level data.", this);
        }

        bool waitingForLevels = true;

        while (waitingForLevels)
        {
            // Yields before the first check so the loads started above get a frame. It then polls
            // once per frame until the scene loader is idle.
            yield return null;
            if(!Manager.sceneLoader.isLoading())
            {
                waitingForLevels = false;
            }
        }

        if (!error)
        {
            foreach (SaveObjectIndexer indexer in indexerList)
            {
                foreach (SaveObject so in indexer.gatheredData)
                {
                    SaveData foundData;
                    // Objects whose uniqueId has no entry in the file are left unchanged.
                    if (loadedData.data.TryGetValue(so.uniqueId, out foundData))
                    {
                        try
                        {
                            (so.objectReference as ISavableObject).setLoadedData(foundData);
                        }
                        catch (Exception e)
                        {
                            error = true;
                            Manager.logger.error(so.objectReference + " could not be loaded. -> " + e, this);
                        }
                    }
                }
            }
        }

        if (error)
        {
            Manager.logger.error("Error while loading. Watch log for details.", this);
        }
        else
        {
            Manager.logger.info("Game successfully loaded.", this);
        }

        // Runs whether or not errors occurred; the overload without a callback passes an empty
        // one.
        callback();
    }

    private void readSaveFiles()
    {
        for (int i = 0; i < saveFiles.Length; i++)
        {
            // Slots are looked up only by the fixed names slot0 to slot5.
            savePath = saveDir + "/slot" + i + ".xml";
            string imgPath = saveDir + "/slot" + i + ".png";
            if (File.Exists(savePath) && File.Exists(imgPath))
            {
                saveFiles[i].used = true;
                saveFiles[i].time = HelperFunctions.getTimeFormat(File.GetCreationTime(savePath));
                // LoadImage replaces this 160x90 placeholder size with the PNG's own size.
                saveFiles[i].image = new Texture2D(160, 90);
                using (FileStream fileStream = new FileStream(imgPath, FileMode.Open, FileAccess.Read))
                {
                    byte[] imageData = new byte[fileStream.Length];
                    fileStream.Read(imageData, 0, (int)fileStream.Length);
                    saveFiles[i].image.LoadImage(imageData);
                }
            }
            else
            {
                saveFiles[i].used = false;
            }
        }
    }

    /// <summary>
    /// Autosaves render from the player camera, other saves from menuScreenshotCam. Both render
    /// into a temporary 960x540 target at a forced 16:9 aspect, and the previous aspect is restored
    /// afterwards.
    /// </summary>
    private void saveScreenShot(string inPath)
    {
        int resWidth = 960;
        int resHeight = 540;
        Texture2D tex;

        if (!_autosave)
        {
            RenderTexture rt = RenderTexture.GetTemporary(resWidth, resHeight, 24);

            // ReadPixels in getActiveRTAsPNG copies from the active render texture, so rt must be
            // active while reading and cleared afterwards.
            RenderTexture.active = rt;

            float lastAspect = menuScreenshotCam.aspect;
            menuScreenshotCam.aspect = 16f / 9f;
            menuScreenshotCam.targetTexture = rt;
            menuScreenshotCam.Render();
            tex = getActiveRTAsPNG(resWidth, resHeight);

            RenderTexture.ReleaseTemporary(rt);

            RenderTexture.active = null;

            menuScreenshotCam.aspect = lastAspect;
        }
        else
        {
            float lastAspect = Manager.ctrlPlayerCam.camera.aspect;
            RenderTexture rt = RenderTexture.GetTemporary(resWidth, resHeight, 24);

            RenderTexture.active = rt;

            Camera.main.aspect = 16f / 9f;
            Manager.ctrlPlayerCam.camera.targetTexture = rt;
            Manager.ctrlPlayerCam.camera.Render();
            tex = getActiveRTAsPNG(resWidth, resHeight);

            RenderTexture.ReleaseTemporary(rt);
            RenderTexture.active = null;
            Manager.ctrlPlayerCam.camera.targetTexture = null;
            Manager.ctrlPlayerCam.camera.aspect = lastAspect;
        }



        byte[] bytes = tex.EncodeToPNG();
        Manager.logger.info("Start writing Screenshot...", this);
        File.WriteAllBytes(inPath, bytes);
    }

    /// <summary>
    /// Copies the active render target into an RGB24 texture without mipmaps; the PNG encoding
    /// happens in saveScreenShot.
    /// </summary>
    private Texture2D getActiveRTAsPNG(int resWidth, int resHeight)
    {
        Texture2D tex = new Texture2D(resWidth, resHeight, TextureFormat.RGB24, false);
        tex.ReadPixels(new Rect(0, 0, resWidth, resHeight), 0, 0);
        tex.Apply();

        return tex;
    }


    private bool tryToMoveLinuxSavegames(string oldPath, string newPath)
    {
        try
        {
            // Directory.Move needs the destination's parent to exist and the destination itself to
            // be absent, which Start has already checked.
            Directory.CreateDirectory(Path.GetDirectoryName(newPath));
            Directory.Move(oldPath, newPath);
        }
        catch (Exception)
        {
            return false;
        }
        // Reports success only if the new directory actually exists after the move.
        if(!Directory.Exists(newPath))
        {
            return false;
        }
        return true;
    }
}

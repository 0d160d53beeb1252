/*
 * Exercises saving and loading of game state, stored per slot as an XML file plus a PNG screenshot
 * under the temporary HOME. Tests save with saveGame and then check the files, the manager's
 * state, the log, and what loadGame puts back. A load applies its data and calls its callback only
 * on the next frame. Other tests cover failing saves and loads, which slots count as used, moving
 * an old save folder, and typed values surviving XmlSerializer.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using Aperture.IO;
using UnityEngine;
using Xunit;

public class SaveGameTests : SceneTest
{
	/// <summary>
	/// Saves live under HOME/.local/share, and the tests below also use an older folder under
	/// .config.
	/// </summary>
	private string saves { get { return Path.Combine (dir, ".local/share/Zallelia Entertainment/Journey of a Roach/Savegames"); } }

	private static Transform jim { get { return Manager.player.transform; } }

	private static SaveGameData start ()
	{
		Scenes.game ();
		Engine.frame ();
		return Manager.saveGameData;
	}

	[Fact]
	public void saveWritesEachObjectTheLevelsAndTheScreenshot ()
	{
		SaveGameData saveGame = start ();
		// The added level is why Level_Tutorial appears among the saved ids.
		Manager.sceneLoader.loadLevelAdditiv ("Level_Tutorial");
		saveGame.saveGame ("slot1");
		string xml = File.ReadAllText (Path.Combine (saves, "slot1.xml"));
		foreach (string id in new[] { "player", "achievements", "playthrough", "loadedLevelList", "Level_Tutorial" }) {
			Assert.Contains ("<string>" + id + "</string>", xml);
		}
		Texture2D image = new Texture2D (1, 1);
		image.LoadImage (File.ReadAllBytes (Path.Combine (saves, "slot1.png")));
		// The screenshot is stored at 960 x 540.
		Assert.Equal (960, image.width);
		Assert.Equal (540, image.height);
		// Saving passes through SAVELOAD and ends back in INGAME.
		Assert.Equal (Gamestate.INGAME, Manager.state);
		Assert.Equal (Gamestate.SAVELOAD, Manager.previousState);
		Assert.True (logged ("Game successfully saved."));
	}

	[Fact]
	public void anObjectThatCantBeSavedIsLoggedAndResetIndexerDropsOtherIndexers ()
	{
		SaveGameData saveGame = start ();
		SaveObjectIndexer other = new GameObject ("Other").AddComponent<SaveObjectIndexer> ();
		other.indexerName = "other";
		// A Speaker cannot be saved, so the save logs that object and an error but still writes
		// the player's data.
		other.setSaveObjectData (new List<SaveObject> { new SaveObject { objectReference = find<Speaker> ("Jim"), uniqueId = "speaker" } });
		Engine.frame ();
		saveGame.saveGame ("slot0");
		Assert.True (logged ("Jim(Speaker) could not be saved."));
		Assert.True (logged ("Error while saving. Watch log for details."));
		Assert.Contains ("<string>player</string>", File.ReadAllText (Path.Combine (saves, "slot0.xml")));
		// resetIndexer drops the added indexer, so the second save logs no new error and the count
		// stays at 1.
		saveGame.resetIndexer ();
		saveGame.saveGame ("slot0");
		Assert.Equal (1, Engine.log.Count (l => l.Contains ("Error while saving.")));
	}

	[Fact]
	public void loadGivesTheSavedDataBackOnceTheLevelsAreLoaded ()
	{
		SaveGameData saveGame = start ();
		Manager.sceneLoader.loadLevelAdditiv ("Level_Tutorial");
		jim.position = new Vector3 (2, 0, 0);
		// A start time of 1000 is saved and must come back through the tracker after the load.
		SaveData playthrough = new SaveData ();
		playthrough.addData ("startTime", 1000);
		PlaythroughTracker.getInstance ().setLoadedData (playthrough);
		saveGame.saveGame ("slot0");
		jim.position = new Vector3 (5, 0, 0);
		bool called = false;
		// loadGame returns before changing anything; Jim's position and the callback change only
		// on the next frame, and both the reset and the success are logged.
		saveGame.loadGame ("slot0", () => called = true);
		Assert.False (called);
		Assert.Equal (5, jim.position.x);
		Engine.frame ();
		Assert.True (called);
		Assert.Equal (2, jim.position.x);
		Assert.Equal (1000, PlaythroughTracker.getInstance ().getCurrentStartTime ());
		Assert.True (logged ("Game reset."));
		Assert.True (logged ("Game successfully loaded."));
	}

	[Fact]
	public void aMissingOrBrokenFileOrIdLoadsNothing ()
	{
		SaveGameData saveGame = start ();
		saveGame.saveGame ("slot0");
		jim.position = new Vector3 (5, 0, 0);
		// With the id renamed, nothing in the file matches, so Jim stays at 5 and no error is
		// logged.
		find<SaveObjectIndexer> ("Manager").gatheredData [0].uniqueId = "renamed";
		saveGame.loadGame ("slot0");
		frames (2);
		Assert.Equal (5, jim.position.x);
		Assert.False (logged ("Error while loading."));
		find<SaveObjectIndexer> ("Manager").gatheredData [0].uniqueId = "player";
		// A broken file and a missing slot4 each log one error, and neither moves Jim.
		File.WriteAllText (Path.Combine (saves, "slot0.xml"), "<broken");
		saveGame.loadGame ("slot0");
		saveGame.loadGame ("slot4");
		frames (2);
		Assert.Equal (2, Engine.log.Count (l => l.Contains ("Error while loading. Watch log for details.")));
		Assert.Equal (5, jim.position.x);
	}

	[Fact]
	public void aSlotIsUsedWhereBothItsFilesExist ()
	{
		SaveGameData saveGame = start ();
		Assert.False (saveGame.hasSaveGame ());
		saveGame.saveGame ("slot2");
		// After saving with true, the camera aspect is back at 800/600.
		saveGame.saveGame ("slot3", true);
		Assert.Equal (800f / 600, Manager.ctrlPlayerCam.camera.aspect);
		Assert.True (File.Exists (Path.Combine (saves, "slot3.png")));
		// Without its PNG, slot 3 no longer counts as used, while slot 2 with both files does.
		File.Delete (Path.Combine (saves, "slot3.png"));
		Assert.True (saveGame.hasSaveGame ());
		Assert.True (saveGame.hasSaveGame (2));
		Assert.False (saveGame.hasSaveGame (3));
		// getSavedGames is indexed by slot number and carries the XML file's creation time and the
		// 960-wide image.
		SaveFile slot = saveGame.getSavedGames () [2];
		Assert.Equal (HelperFunctions.getTimeFormat (File.GetCreationTime (Path.Combine (saves, "slot2.xml"))), slot.time);
		Assert.Equal (960, slot.image.width);
	}

	[Fact]
	public void theSaveFolderIsMadeAndOldLinuxSavesAreMoved ()
	{
		string old = Path.Combine (dir, ".config/Zallelia Entertainment/Journey of a Roach/Savegames");
		Directory.CreateDirectory (old);
		// start moves the old folder's files into the new folder and removes the old one.
		File.WriteAllText (Path.Combine (old, "slot0.xml"), "old");
		start ();
		Assert.True (File.Exists (Path.Combine (saves, "slot0.xml")));
		Assert.False (Directory.Exists (old));
	}

	[Fact]
	public void theOldFolderStaysInUseWhereTheMoveFails ()
	{
		string old = Path.Combine (dir, ".config/Zallelia Entertainment/Journey of a Roach/Savegames");
		Directory.CreateDirectory (old);
		Directory.CreateDirectory (Path.Combine (dir, ".local/share"));
		// A file sits where the new folder's parent should be, so the move fails and saves go to
		// the old folder.
		File.WriteAllText (Path.Combine (dir, ".local/share/Zallelia Entertainment"), "not a folder");
		start ().saveGame ("slot0");
		Assert.True (File.Exists (Path.Combine (old, "slot0.xml")));
	}

	[Fact]
	public void valuesOfEachTypeComeBackFromTheXml ()
	{
		// One value each of bool, float, int and string goes through XmlSerializer; Assert.Equal
		// compares the boxed values, so each must come back as its own type.
		SaveGameObject game = new SaveGameObject ();
		SaveData data = new SaveData ();
		data.addData ("bool", true);
		data.addData ("float", 1.5f);
		data.addData ("int", 3);
		data.addData ("string", "roach");
		game.data.Add ("id", data);
		XmlSerializer serializer = new XmlSerializer (typeof(SaveGameObject));
		StringWriter writer = new StringWriter ();
		serializer.Serialize (writer, game);
		SaveData read = ((SaveGameObject)serializer.Deserialize (new StringReader (writer.ToString ()))).data ["id"];
		Assert.Equal (true, read.getData ("bool"));
		Assert.Equal (1.5f, read.getData ("float"));
		Assert.Equal (3, read.getData ("int"));
		Assert.Equal ("roach", read.getData ("string"));
	}
}

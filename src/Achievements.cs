/*
 * Keeps the game's achievement flags, plus the state needed to award the timed and
 * playthrough-based ones, as a scene component reached through a static instance set in Awake.
 * Most achievements are plain flags that callers set and read. newGame, gameFinished,
 * theRockStarted and theRockFinished work out the speedrun, second playthrough, super retro and
 * Alcatraz results. They use wall-clock timestamps in seconds since the Unix epoch and a Guid for
 * each playthrough. getSaveObject writes the flags, IDs, start times and step count under short
 * string keys, and setLoadedData reads the same keys back, so the two must stay in step.
 */
using UnityEngine;
using System;

public class Achievements : MonoBehaviour, ISavableObject
{
	private bool _tutorialFinished = false;
	private bool _spiderlairFinished = false;
	private bool _bugcityFinished = false;
	private bool _secretlabFinished = false;
	private bool _gameFinished = false;
	private bool _secoundPlayThroughDone = false;
	[SerializeField]
	[HideInInspector]
	private string _guidintern = string.Empty;
	/// <summary>
	/// Exposes the serialized _guidintern string, which Unity stores with the component but hides
	/// from the Inspector.
	/// </summary>
	public string guid {
		get { return _guidintern; }
		set { _guidintern = value; }
	}
	/// <summary>
	/// _actualPlayThroughID is replaced by newGame on every new game; _firstPlayThroughID keeps the
	/// ID of the playthrough that first reached gameFinished.
	/// </summary>
	private Guid _actualPlayThroughID = Guid.Empty;
	private Guid _firstPlayThroughID = Guid.Empty;
	private bool _speedRunDone = false;
	private double _speedRunStartTime = 0;
	/// <summary>
	/// Speedrun window in seconds: 3960 s is 66 minutes between newGame and gameFinished. It is not
	/// part of the save data, so it always keeps this initial value.
	/// </summary>
	private float _speedRunNeededTime = 3960;
	private bool _arrivedOnAlcatraz = false;
	private double _theRockStartTime = 0;
	/// <summary>
	/// Alcatraz window: theRockFinished must come less than 60 seconds after theRockStarted.
	/// </summary>
	private float _theRockNeededTime = 60;
	
	private bool _superRetroDone = false;
	/// <summary>
	/// Set by newGame, cleared by setLoadedData and never saved, so super retro is only awarded
	/// when the game is finished without loading a save since the last newGame; a session that
	/// begins by loading starts with it false.
	/// </summary>
	private bool _superRetroCheck = false;
	
	private bool _likeABossDone = false;
	
	private bool _wormsCatchedDone = false;
	private bool _angerManagementDone = false;
	private bool _chinaShopDone = false;
	private bool _museumDone = false;
	private bool _rubberneckDone = false;
	private bool _caveExplorerDone = false;
	private bool _walkingDone = false;
	/// <summary>
	/// Accumulated by increaseSteps and persisted under the stepCount key.
	/// </summary>
	private int _stepCount = 0;
	private bool _cleanedUpDone = false;
	private bool _honestPlayerDone = false;
	private bool _noAdditivesDone = false;
	private bool _sharpJimDone = false;
	private bool _pileEmUpDone = false;
	
	/// <summary>
	/// The myInstance of Achievement.
	/// </summary>
	private static Achievements _myInstance = null;
	/// <summary>
	/// Awake this instance.
	/// </summary>
	public void Awake ()
	{
		// The last instance to wake replaces any earlier one; getInstance returns null until some
		// instance has run Awake.
		_myInstance = this;
	}
	/// <summary>
	/// Gets the instance.
	/// </summary>
	/// <returns>The instance.</returns>
	public static Achievements getInstance ()
	{
		return _myInstance;
	}
	public void setTutorialDone (bool inDone)
	{
		_tutorialFinished = inDone;
	}
	
	public bool getTutorialDone ()
	{
		return _tutorialFinished;
	}
	
	public void setSpiderlairDone (bool inDone)
	{
		_spiderlairFinished = inDone;
	}
	
	public bool getSpiderlairDone ()
	{
		return _spiderlairFinished;
	}
	
	public void setBugcityDone (bool inDone)
	{
		_bugcityFinished = inDone;
	}
	
	public bool getBugcityDone ()
	{
		return _bugcityFinished;
	}
	
	public void setSecretlabDone (bool inDone)
	{
		_secretlabFinished = inDone;
	}
	
	public bool getSecretlabDone ()
	{
		return _secretlabFinished;
	}
	
	public bool getGameDone ()
	{
		return _gameFinished;
	}
	public void setGameDone (bool inDone)
	{
		_gameFinished = inDone;
	}
	
	public bool getSecoundPlayThroughDone ()
	{
		return _secoundPlayThroughDone;
	}
	public void setSecoundPlayThroughDone (bool inDone)
	{
		_secoundPlayThroughDone = inDone;
	}
	
	public bool getSpeedrunDone ()
	{
		return _speedRunDone;
	}
	
	public void setSpeedrunDone (bool inDone)
	{
		_speedRunDone = inDone;
	}
	
	public bool getSuperRetroDone ()
	{
		return _superRetroDone;
	}
	public void setSuperRetroDone (bool inDone)
	{
		_superRetroDone = inDone;
	}
	
	public bool getAlcatrazDone ()
	{
		return _arrivedOnAlcatraz;
	}
	public void setAlcatrazDone (bool inDone)
	{
		_arrivedOnAlcatraz = inDone;
	}
	
	public void newGame ()
	{
		// A fresh ID for each new game lets gameFinished tell a later playthrough apart from the
		// first one.
		_actualPlayThroughID = Guid.NewGuid ();
		
		_superRetroCheck = true;
		
		// Seconds since the Unix epoch in UTC, the same clock gameFinished and the Alcatraz
		// methods use, so subtracting two values gives plain elapsed seconds.
		TimeSpan ts = DateTime.UtcNow - new DateTime (1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
		_speedRunStartTime = ts.TotalSeconds;
	}
	public void gameFinished ()
	{
		// First Play Through
		if (!_gameFinished) {
			
			// Save GUID from first play time
			_firstPlayThroughID = _actualPlayThroughID;
			_gameFinished = true;
		} else if (_firstPlayThroughID != _actualPlayThroughID) {
			_secoundPlayThroughDone = true;
		}
		
		// True only if newGame set the check and no save has been loaded since.
		if (_superRetroCheck) {
			_superRetroDone = true;
		}
		
		TimeSpan ts = DateTime.UtcNow - new DateTime (1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
		// Awarded when start < now < start + 3960. Example: start 1000 and finish at 4500 gives
		// 4960 > 4500, so it counts; finish at 5000 does not. A start time later than now fails as
		// well, and a start of 0 from a session without newGame never passes.
		if (_speedRunStartTime + _speedRunNeededTime > ts.TotalSeconds && _speedRunStartTime < ts.TotalSeconds) {		
			_speedRunDone = true;
		}
	}
	
	public void theRockStarted ()
	{
		// Calling this again overwrites the start time, so only the latest start counts.
		TimeSpan ts = DateTime.UtcNow - new DateTime (1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
		_theRockStartTime = ts.TotalSeconds;
	}
	
	public void theRockFinished ()
	{
		TimeSpan ts = DateTime.UtcNow - new DateTime (1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
		// Same window test as the speedrun, with 60 seconds: start 200 and finish 250 passes,
		// while a finish at 260 or later fails because 260 is not greater than 260.
		if (_theRockStartTime + _theRockNeededTime > ts.TotalSeconds && _theRockStartTime < ts.TotalSeconds) {		
			_arrivedOnAlcatraz = true;
		}
	}
	
	public void setLikeABossDone (bool inDone)
	{
		_likeABossDone = inDone;
	}
	
	public bool getLikeABossDone ()
	{
		return _likeABossDone;
	}
	
	public void setWormsDone (bool inDone)
	{
		_wormsCatchedDone = inDone;
	}
	
	public bool getWormsDone ()
	{
		return _wormsCatchedDone;
	}
	
	public void setAngerManagementDone (bool inDone)
	{
		_angerManagementDone = inDone;
	}
	
	public bool getAngerManagementDone ()
	{
		return _angerManagementDone;
	}
	
	public void setChinaShopDone (bool inDone)
	{
		_chinaShopDone = inDone;
	}
	
	public bool getChinaShopDone ()
	{
		return _chinaShopDone;
	}
	
	public void setWalkingDone (bool inDone)
	{
		_walkingDone = inDone;
	}
	
	public bool getWalkingDone ()
	{
		return _walkingDone;
	}
	
	public void setMuseumDone (bool inDone)
	{
		_museumDone = inDone;
	}
	
	public bool getMuseumDone ()
	{
		return _museumDone;
	}
	
	public void setRubberneckDone (bool inDone)
	{
		_rubberneckDone = inDone;
	}
	
	public bool getRubberneckDone ()
	{
		return _rubberneckDone;
	}
	
	public void setCaveExplorerDone (bool inDone)
	{
		_caveExplorerDone = inDone;
	}
	
	public bool getCaveExplorerDone ()
	{
		return _caveExplorerDone;
	}
	
	/// <summary>
	/// Defaults to one step. Negative values lower the count, and in C#'s default unchecked context
	/// a sum past int.MaxValue wraps around.
	/// </summary>
	public void increaseSteps (int steps = 1)
	{
		_stepCount += steps;
	}
	
	public void catchWorm (int inWorm)
	{
	}
	
	public void moveBox (int inBox)
	{
	}
	
	public void breakObject (int inObject)
	{
	}
	
	public void lookAtImage (int inImage)
	{
	}
	
	public void openedObject (int inObject)
	{
	}
	
	public void discoveredGame (int inGame)
	{
	}
	
	public void setCleanedUpDone (bool inDone)
	{
		_cleanedUpDone = inDone;
	}
	
	public bool getCleandUpDone ()
	{
		return _cleanedUpDone;
	}
	
	public void setHonestPlayerDone (bool inDone)
	{
		_honestPlayerDone = inDone;
	}
	
	public bool getHonestPlayerDone ()
	{
		return _honestPlayerDone;
	}
	
	public void setNoAdditivesDone (bool inDone)
	{
		_noAdditivesDone = inDone;
	}
	
	public bool getNoAdditivesDone ()
	{
		return _noAdditivesDone;
	}
	
	public void setSharpJimDone (bool inDone)
	{
		_sharpJimDone = inDone;
	}
	
	public bool getSharpJimDone ()
	{
		return _sharpJimDone;
	}

	public void setPileEmUpDone (bool inDone)
	{
		_pileEmUpDone = inDone;
	}
	
	public bool getPileEmUpDone ()
	{
		return _pileEmUpDone;
	}
	
	public SaveData getSaveObject ()
	{
		// Builds a new SaveData on each call. Guids are stored as strings and timestamps as
		// doubles, with the Alcatraz start time under alcStartTime. _superRetroCheck and the two
		// window lengths are not stored.
		SaveData saveData = new SaveData ();
		
		saveData.addData ("tutDone", _tutorialFinished);
		saveData.addData ("slDone", _spiderlairFinished);
		saveData.addData ("bcDone", _bugcityFinished);
		saveData.addData ("labDone", _secretlabFinished);
		saveData.addData ("gameDone", _gameFinished);
		saveData.addData ("secoundTime", _secoundPlayThroughDone);
		
		saveData.addData ("actPlayID", _actualPlayThroughID.ToString ());
		saveData.addData ("firstPlayID", _firstPlayThroughID.ToString ());
		
		saveData.addData ("speedDone", _speedRunDone);
		saveData.addData ("speedStartTime", _speedRunStartTime);
		
		saveData.addData ("alcDone", _arrivedOnAlcatraz);
		saveData.addData ("alcStartTime", _theRockStartTime);
		
		saveData.addData ("cleanUpDone", _cleanedUpDone);
		saveData.addData ("honestDone", _honestPlayerDone);
		saveData.addData ("noAddDone", _noAdditivesDone);
		saveData.addData ("sharpDone", _sharpJimDone);
		saveData.addData ("pileDone", _pileEmUpDone);
		
		saveData.addData ("retroDone", _superRetroDone);
		saveData.addData ("bossDone", _likeABossDone);
		saveData.addData ("wormsDone", _wormsCatchedDone);
		saveData.addData ("angerDone", _angerManagementDone);
		saveData.addData ("chinaDone", _chinaShopDone);
		saveData.addData ("museumDone", _museumDone);
		saveData.addData ("rubberDone", _rubberneckDone);
		saveData.addData ("caveDone", _caveExplorerDone);
		saveData.addData ("walkDone", _walkingDone);
		saveData.addData ("stepCount", _stepCount);
		
		return saveData;
	}
	
	public void setLoadedData (SaveData loadedData)
	{
		// Each key must match one written by getSaveObject. Each unboxing cast also needs the
		// stored object to be exactly that type (bool, string, double or int), or the cast throws.
		_tutorialFinished = (bool)loadedData.getData ("tutDone");
		_spiderlairFinished = (bool)loadedData.getData ("slDone");
		_bugcityFinished = (bool)loadedData.getData ("bcDone");
		_secretlabFinished = (bool)loadedData.getData ("labDone");
		_gameFinished = (bool)loadedData.getData ("gameDone");
		_secoundPlayThroughDone = (bool)loadedData.getData ("secoundTime");
		
		// The strings come from Guid.ToString, whose default format the Guid(string) constructor
		// parses back.
		_actualPlayThroughID = new Guid ((string)loadedData.getData ("actPlayID"));
		_firstPlayThroughID = new Guid ((string)loadedData.getData ("firstPlayID"));
		
		_speedRunDone = (bool)loadedData.getData ("speedDone");
		_speedRunStartTime = (double)loadedData.getData ("speedStartTime");
		
		_arrivedOnAlcatraz = (bool)loadedData.getData ("alcDone");
		_theRockStartTime = (double)loadedData.getData ("alcStartTime");
		
		// Switches off the super retro check, so a loaded game cannot earn it until newGame sets
		// it again.
		_superRetroCheck = false;
		_cleanedUpDone = (bool)loadedData.getData ("cleanUpDone");
		_honestPlayerDone = (bool)loadedData.getData ("honestDone");
		_noAdditivesDone = (bool)loadedData.getData ("noAddDone");
		_sharpJimDone = (bool)loadedData.getData ("sharpDone");
		_pileEmUpDone = (bool)loadedData.getData ("pileDone");
		
		_superRetroDone = (bool)loadedData.getData ("retroDone");
		_likeABossDone = (bool)loadedData.getData ("bossDone");
		_wormsCatchedDone = (bool)loadedData.getData ("wormsDone");
		_angerManagementDone = (bool)loadedData.getData ("angerDone");
		_chinaShopDone = (bool)loadedData.getData ("chinaDone");
		_museumDone = (bool)loadedData.getData ("museumDone");
		_rubberneckDone = (bool)loadedData.getData ("rubberDone");
		_caveExplorerDone = (bool)loadedData.getData ("caveDone");
		_walkingDone = (bool)loadedData.getData ("walkDone");
		_stepCount = (int)loadedData.getData ("stepCount");
	}
}

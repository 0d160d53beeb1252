/*
 * An achievement made of keyed elements, each unlocked through an observed Tracker and stored in
 * Steam as one bitmask stat named after the achievement plus "_unlocked". A subclass supplies the
 * keys via setElements. An unlocked tracker sets its element and fires changed, which leads the
 * controller to call saveToSteam. setFromSteam reads the mask back and unlocks the matching
 * trackers. The achievement is done only when every element is true.
 */
using System.Collections.Generic;
using ManagedSteam;

public abstract class TrackerAchievement : Achievement
{
	/// <summary>
	/// Bit n stands for key n; since C# masks int shift counts to five bits, keys above 31 wrap
	/// onto lower bits.
	/// </summary>
	private int _unlockedElements = 0;
	private int _unlockedCount = 0;
	private Dictionary<int, bool> _elements = new Dictionary<int, bool> ();
	private List<Tracker> _observerTrackers = new List<Tracker> ();
	
	protected TrackerAchievement ()
	{
	}
	
	public override void saveToSteam (IStats steamStats)
	{
		_unlockedElements = 0;
		_unlockedCount = 0;
		foreach (KeyValuePair<int, bool> entry in _elements) {
			Manager.logger.info ("Achievement " + getName () + " tracker No." + entry.Key + " is: " + entry.Value, this);
			if (entry.Value) {
				_unlockedCount++;
				// Example: keys 0 and 2 unlocked give 1 | 4 = 5 with a count of 2.
				_unlockedElements = _unlockedElements | 1 << entry.Key;
			} else {
			}
		}
		
		// Progress is only indicated when the mask differs from the stored stat, so a save with no
		// new element reports nothing.
		if (_unlockedElements != steamStats.GetStatInt (getName () + "_unlocked").IntValue) {
			steamStats.IndicateAchievementProgress (getName (), (uint)_unlockedCount, (uint)_elements.Count);
		}
		
		// Only set here; the controller stores stats when the achievement is done or on game
		// reset.
		steamStats.SetStat (getName () + "_unlocked", _unlockedElements);
		
		Manager.logger.info ("Achievement updated and Save request sent to Steam: " + getName (), this);
		Manager.logger.info (getName () + "_unlocked is set to: " + _unlockedElements, this);
	}
	
	public override void setFromSteam (IStats steamStats)
	{
		Manager.logger.info ("Achievement and values requested from Steam: " + getName (), this);
		steamStats.GetStat (getName () + "_unlocked", out _unlockedElements);
		Manager.logger.info (getName () + "_unlocked is set to: " + _unlockedElements, this);
		// Keys are copied because writing to the dictionary while enumerating its Keys would break
		// the enumerator. Mask bits with no key are ignored.
		List<int> keysOfElements = new List<int> (_elements.Keys);
		foreach (int key in keysOfElements) {
			_elements [key] = ((_unlockedElements & (1 << key)) != 0) ? true : false;
			Manager.logger.info (getName () + "_unlocked element " + key + " unlocked = " + _elements [key], this);
		}
		synchTrackersToAchievement ();
	}
	
	/// <summary>
	/// An empty element set counts as done.
	/// </summary>
	public override bool isDone ()
	{
		bool done = true;
		foreach (KeyValuePair<int, bool> entry in _elements) {
			if (!entry.Value) {
				done = false;
				break;
			}
		}
		return done;
	}
	
	public void addObserverTracker (Tracker newTracker)
	{
		// After hooking, a reload through the controller, when it has stats, also pushes the
		// element state to the new tracker.
		if (!_observerTrackers.Contains (newTracker) && newTracker != null) {
			_observerTrackers.Add (newTracker);
			newTracker.eChanged -= synchAchievementToTracker;
			newTracker.eChanged += synchAchievementToTracker;
			AchievementController.getInstance ().statsToAchievement (this);
		}
	}
	
	public void synchAchievementToTracker (Tracker t)
	{
		// Only moves forward: a locked tracker never clears an element.
		if (t.isUnlocked () && !isUnlocked (t.getKey ())) {
			unlock (t.getKey ());
			Manager.logger.info ("Tracer changed: " + getName ());
			changed ();
		}
	}
	
	public void synchAchievementToTrackers ()
	{
		for (int i = 0; i < _observerTrackers.Count; i++) {
			synchAchievementToTracker (_observerTrackers [i]);
		}
	}
	
	public void synchTrackerToAchievement (Tracker t)
	{
		Manager.logger.info ("synch tracker No." + t.getKey ());
		// Only locked trackers whose element is set get unlocked; none are relocked.
		if (!t.isUnlocked ()) {
			Manager.logger.info ("has to be unlocked tracker No." + t.getKey ());
			if (isUnlocked (t.getKey ())) {
				Manager.logger.info ("unlock tracker No." + t.getKey ());
				t.unlock (false);
			}
		}
	}
	
	public void synchTrackersToAchievement ()
	{
		Manager.logger.info ("synch all trackers");
		for (int i = 0; i < _observerTrackers.Count; i++) {
			synchTrackerToAchievement (_observerTrackers [i]);
		}
	}
	
	public bool isUnlocked (int key)
	{
		return (_elements.ContainsKey (key) && _elements [key]);
	}
	
	/// <summary>
	/// Unknown keys are ignored rather than added, so the element set stays as the subclass defined
	/// it.
	/// </summary>
	public void unlock (int key)
	{
		if (_elements.ContainsKey (key)) {
			_elements [key] = true;
		}
	}
	
	protected void setElements (Dictionary<int, bool> elements)
	{
		// Keeps the caller's dictionary reference, so the subclass and this class share one
		// dictionary.
		_elements = elements;
	}

	protected Dictionary<int, bool> getElements ()
	{
		return _elements;
	}
}

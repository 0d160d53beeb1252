/*
 * All four keys start false, and only the filled table goes to the base class through setElements.
 */
using System.Collections.Generic;

// 4 things to trample, elements 0 to 3
public class AchievementBullInAShop : TrackerAchievement
{
	public AchievementBullInAShop (string n)
	{
		setName (n);
		Dictionary<int, bool> elements = new Dictionary<int, bool> ();
		for (int key = 0; key < 4; key++) {
			elements.Add (key, false);
		}
		setElements (elements);
	}
}

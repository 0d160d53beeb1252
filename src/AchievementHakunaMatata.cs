/*
 * The five keys start false; the table is complete before setElements passes it to the base class.
 */
using System.Collections.Generic;

// 5 proteins to eat, elements 0 to 4
public class AchievementHakunaMatata : TrackerAchievement
{
	public AchievementHakunaMatata (string n)
	{
		setName (n);
		Dictionary<int, bool> elements = new Dictionary<int, bool> ();
		for (int key = 0; key < 5; key++) {
			elements.Add (key, false);
		}
		setElements (elements);
	}
}

/*
 * Every key starts false, so a new achievement has no element found before setElements hands the
 * table to the base class.
 */
using System.Collections.Generic;

// 3 candles to find, elements 0 to 2
public class AchievementBirthdayCandle : TrackerAchievement
{
	public AchievementBirthdayCandle (string n)
	{
		setName (n);
		Dictionary<int, bool> elements = new Dictionary<int, bool> ();
		for (int key = 0; key < 3; key++) {
			elements.Add (key, false);
		}
		setElements (elements);
	}
}

using UnityEngine;

public interface ITab
{

	//init parameters
	void init ();

	//exit parameters
	void exit ();

	//draw the content for the Tab
	void drawContent (Rect inPos);

	//draw the title for the Tab
	void drawTitle (Rect inPos, bool inActive);
}

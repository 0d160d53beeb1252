namespace Aperture.IO
{
	// A whole savegame: each object's data under its unique id.
	public class SaveGameObject
	{
		public SerializableDictionary<string, SaveData> data = new SerializableDictionary<string, SaveData> ();
	}
}

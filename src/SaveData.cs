/*
 * Values of one object by key; addData overwrites an earlier value of the same key. The transform
 * helpers write and read the same seven keys, position first and then rotation.
 */
using UnityEngine;

// The saved values of one object, by name.
public class SaveData
{
	public SerializableDictionary<string, object> data = new SerializableDictionary<string, object> ();

	public void addData (string key, object value)
	{
		data [key] = value;
	}

	public object getData (string key)
	{
		return data [key];
	}

	public void addTransformData (GameObject obj)
	{
		Vector3 p = obj.transform.position;
		Quaternion r = obj.transform.rotation;
		addData ("posX", p.x);
		addData ("posY", p.y);
		addData ("posZ", p.z);
		addData ("rotX", r.x);
		addData ("rotY", r.y);
		addData ("rotZ", r.z);
		addData ("rotW", r.w);
	}

	public void getTransformData (GameObject obj)
	{
		// The float casts unbox, so each value must have been stored as a float, as
		// addTransformData does.
		obj.transform.position = new Vector3 ((float)getData ("posX"), (float)getData ("posY"), (float)getData ("posZ"));
		obj.transform.rotation = new Quaternion ((float)getData ("rotX"), (float)getData ("rotY"), (float)getData ("rotZ"), (float)getData ("rotW"));
	}
}

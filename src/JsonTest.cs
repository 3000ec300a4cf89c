/*
 * Test component that round-trips a nested object through Newtonsoft JSON and the PlayerPrefs key
 * "ttt". Save serializes a default MyObj3 and stores it, while Start only calls Read, which loads
 * that string, deserializes it and logs both the text and the object.
 */
using UnityEngine;
using Newtonsoft.Json;

public class JsonTest : MonoBehaviour {
	public class MyObj1 {
		public MyObj1() {
			val1 = "val1";
		}
		public string val1{ get; set; }

		public override string ToString ()
		{
			return string.Format ("[MyObj1: val1={0}]", val1);
		}
	}
	public class MyObj2 {
		public MyObj2() {
			val2 = "val2";
		}
		public string val2{ get; set; }

		public override string ToString ()
		{
			return string.Format ("[MyObj2: val2={0}]", val2);
		}
	}
	/// <summary>
	/// The constructor builds both nested objects, so a fresh instance serializes with all three
	/// values filled.
	/// </summary>
	public class MyObj3 {
		public MyObj3() {
			val3 = "val3";
			obj1 = new MyObj1 ();
			obj2 = new MyObj2 ();
		}
		public string val3{ get; set; }
		public MyObj1 obj1{ get; set; }
		public MyObj2 obj2{ get; set; }

		public override string ToString ()
		{
			return string.Format ("[MyObj3: val3={0}, obj1={1}, obj2={2}]", val3, obj1, obj2);
		}


	}
	// Use this for initialization
	void Start () {
		Read ();
	}
	


	void Save () {
		MyObj3 old = new MyObj3 ();
		string oldJson = JsonConvert.SerializeObject (old);
		Debug.Log ("Old= " + old + " -> oldJson = " + oldJson);
		PlayerPrefs.SetString ("ttt", oldJson);
	}

	void Read () {
		string oldJson = PlayerPrefs.GetString ("ttt");
		Debug.Log ("read= " + oldJson);

		MyObj3 readVal = JsonConvert.DeserializeObject <MyObj3> (oldJson);
		Debug.Log ("Read val = " + readVal);

	}
}

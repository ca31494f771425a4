/*
 * Holds serializable parallel lists: message strings, a ValueType tag per entry, and one list for
 * each kind of value an entry can carry.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class MessageOptions {
	public List<string> message = new List<string> ();
	public enum ValueType { None, Object, Text, Numeric, Vector2, Vector3 }
	public List<ValueType> type = new List<ValueType> ();
	public List<Object> obj = new List<Object> ();
	public List<string> text = new List<string> ();
	public List<float> num = new List<float> ();
	public List<Vector2> vect2 = new List<Vector2> ();
	public List<Vector3> vect3 = new List<Vector3> ();
}

// Replacement for the iTween tweening package (own code, written from its callers): MoveBy moves
// an object by x/y/z over "time" seconds, then sends "oncomplete" to "oncompletetarget".
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	Vector3 start, offset;
	float duration, elapsed;
	Hashtable args;

	public static Hashtable Hash(params object[] args)
	{
		var table = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2)
			table[args[i]] = args[i + 1];
		return table;
	}

	public static void MoveBy(GameObject target, Hashtable args)
	{
		iTween tween = target.AddComponent<iTween>();
		tween.args = args;
		tween.start = target.transform.localPosition;
		tween.offset = new Vector3(Value(args, "x"), Value(args, "y"), Value(args, "z"));
		tween.duration = Value(args, "time");
	}

	static float Value(Hashtable args, string key) => args.ContainsKey(key) ? Convert.ToSingle(args[key]) : 0;

	void Update()
	{
		elapsed += Time.deltaTime;
		float done = duration <= 0 ? 1 : Math.Min(1, elapsed / duration);
		transform.localPosition = start + offset * done;
		if (done < 1)
			return;
		Destroy(this);
		enabled = false;
		if (args.ContainsKey("oncomplete"))
			((GameObject)args["oncompletetarget"] ?? gameObject).SendMessage((string)args["oncomplete"]);
	}
}

// iTween stand-in (the animation is the renderer's side): a plain stand-in. MoveTo sets the object's local x at
// once, with no easing or frames between.
using System.Collections;
using UnityEngine;

public class iTween {
	public enum EaseType { easeInOutBack }

	public static Hashtable Hash(params object[] args) {
		Hashtable hash = new Hashtable();
		for(int i = 0; i < args.Length; i += 2) {
			hash[args[i]] = args[i + 1];
		}
		return hash;
	}

	public static void MoveTo(GameObject target, Hashtable args) {
		target.transform.localPosition.x = (float)args["x"];
	}
}

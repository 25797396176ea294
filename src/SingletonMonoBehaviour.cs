using UnityEngine;

/// <summary>
/// Base for a component that lives once: Instance is the living instance, found again when the old
/// one was destroyed; CheckInstance is true for the first instance and false for a later copy.
/// </summary>
public class SingletonMonoBehaviour<T> : MonoBehaviour where T : MonoBehaviour {

	private static T instance;

	public static T Instance {
		get {
			if(!instance){
				instance = (T)FindObjectOfType(typeof(T));
			}
			return instance;
		}
	}

	protected bool CheckInstance(){
		if(!instance || instance == this){
			instance = this as T;
			return true;
		}
		return false;
	}
}

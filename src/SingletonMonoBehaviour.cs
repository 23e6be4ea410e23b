using UnityEngine;

public class SingletonMonoBehaviour<T> : MonoBehaviour {
    protected static T instance;

    public static T Instance {
        get {
            // Searched lazily on first access and again while it stays null.
            if (instance == null) {
                FindInstance();
            }
            return instance;
        }
    }

    public void Awake() {
        //All hail the singleton, but if this is a scene
        //Without the singleton, putting it on a game object in that scene
        //will work due to this.

        var objects = FindObjectsOfType(typeof(T)) as T[];
        if (objects.Length > 1 && !ReferenceEquals(objects[0], this)) {
            Debug.LogWarning("Only one singleton object allowed. Self-destructing " + this.name);
            // Extra copies remove themselves; the first copy stays.
            Destroy(this.gameObject);
        } else {
            instance = objects[0];
        }
    }

    //This is for scenes that might or might not have one of themselves, so we need to look to make sure
    //One is not already loaded.
    private static void FindInstance() {
        var instances = FindObjectsOfType(typeof(T)) as T[];

        // Stays null unless exactly one exists.
        if (instances == null || instances.Length != 1) {
            Debug.LogError("Each scene requires exactly one " + typeof(T).Name + " object");
        } else {
            instance = instances[0];
        }
    }
}

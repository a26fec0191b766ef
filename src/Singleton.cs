/*
 * Gives each MonoBehaviour type T one shared instance, found in the scene on first read and
 * cached.
 */
using UnityEngine;
 
public class Singleton<T> : MonoBehaviour
    where T : MonoBehaviour
{
    static T instance = null;
    public static T Instance
    {
        get
        {
            if(instance == null)
            {
                // The search runs again only while nothing is cached, and logs an error when the
                // scene holds no T.
                instance = (T)FindObjectOfType(typeof(T));
                if(instance == null)
                {
                    Debug.LogError(typeof(T) + "is nothing");
                }
            }
            return instance;
        }
    }
}

/*
 * Raises the Trigger UnityEvent each time any 2D collider enters this object's trigger.
 */
using UnityEngine;
using UnityEngine.Events;

public class ColliderTriggerEvent : MonoBehaviour
{
    public UnityEvent Trigger;
    
    void Start()
    {
        Trigger.AddListener(()=> temp());
      
    }
    void temp()
    {

    }
    private void OnTriggerEnter2D()
    {
        Trigger.Invoke();
    }
    
}

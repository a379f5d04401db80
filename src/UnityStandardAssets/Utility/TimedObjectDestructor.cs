/*
 * Destroys its GameObject m_TimeOut seconds after Awake, one second by default. When
 * m_DetachChildren is set, it first detaches the children so they outlive the parent.
 */
using UnityEngine;
namespace UnityStandardAssets.Utility
{
    public class TimedObjectDestructor : MonoBehaviour
    {
        [SerializeField] private float m_TimeOut = 1.0f;
        [SerializeField] private bool m_DetachChildren = false;


        private void Awake()
        {
            Invoke ("DestroyNow", m_TimeOut);
        }
        
        
        private void DestroyNow()
        {
            if (m_DetachChildren)
            {
                transform.DetachChildren();
            }
            DestroyObject(gameObject);
        }
    }
}

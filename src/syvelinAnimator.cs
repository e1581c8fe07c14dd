/*
 * Unity component that owns one position animator, exposes it through its interface and advances
 * it once per frame from Update.
 */
using UnityEngine;

public class syvelinAnimator : MonoBehaviour
{

    private syvelinAnimatorPosition m_animator = new syvelinAnimatorPosition();

    public syvelinIAnimatorPosition syvelinIAnimatorPosition { get { return m_animator; } }



    void Awake()
    {
    }

    void Start()
    {
    }

    void Update()
    {
        m_animator.Update();
    }


}

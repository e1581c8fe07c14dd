using UnityEngine;

namespace syvelin.Unity
{
  public class EveScene : MonoBehaviour
  {
    EveSceneController _controller = new EveSceneController();
    public IEveSceneController syvelinController { get { return _controller; } }

    void Awake()
    {
      useGUILayout = false;
      _controller.Init(this);
    }
    void OnDestroy()
    {
      _controller.Term();
    }

    // Use this for initialization
    void Start ()
    {
    }
    
    // Update is called once per frame
    void Update ()
    {
    }
  }
}

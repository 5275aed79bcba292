/*
 * Animates one monkey. Awake records its resting local height and drops it 7 units below. go
 * tweens it back up, then jumpDone starts an endless sway in which moveToLeft and moveToRight each
 * schedule the other. fall stops that loop, drops the monkey 7 units and deactivates it.
 */
using UnityEngine;

public class Monkey : MonoBehaviour
{
  private Animator animator;
  private Shaolin shaolin;
  private float targetYPos;

  void Awake()
  {
    shaolin = GameObject.Find("shaolin").GetComponent<Shaolin>();
    animator = gameObject.GetComponent<Animator>();
    animator.SetInteger("state", 0);
    targetYPos = transform.localPosition.y;
    transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y - 7f, transform.localPosition.z);
  }		

  public void go()
  {
    MasterAudio.PlaySound("monkey_uh");
    animator.SetInteger("state", 1);
    iTween.MoveTo(gameObject, iTween.Hash("y", targetYPos, "easetype", iTween.EaseType.easeOutBack, "time", 1f, "islocal", true, "onComplete", "jumpDone", "onCompleteTarget", gameObject));
  }

  void jumpDone() 
  {
    animator.SetInteger("state", 0);
    // A mirrored monkey (x scale -1) starts its sway to the right and the others to the left. Each
    // step shifts 0.1 from the current position over 0.25 s.
    if (transform.localScale.x == -1) {
      moveToRight();
    }
    else {
      moveToLeft();
    }
  }

  void moveToLeft()
  {
    iTween.MoveTo(gameObject, iTween.Hash("x", transform.localPosition.x - 0.1f, "easetype", iTween.EaseType.easeOutQuad, "time", 0.25f, "islocal", true, "onComplete", "moveToRight", "onCompleteTarget", gameObject));
  }

  void moveToRight()
  {
    iTween.MoveTo(gameObject, iTween.Hash("x", transform.localPosition.x + 0.1f, "easetype", iTween.EaseType.easeOutQuad, "time", 0.25f, "islocal", true, "onComplete", "moveToLeft", "onCompleteTarget", gameObject));
  }

  public void fall() 
  {
    // If the sway tweens were not stopped, their completion callbacks would keep scheduling new
    // sideways moves during the fall.
    iTween.Stop(gameObject);
    animator.SetInteger("state", 1);
    iTween.MoveTo(gameObject, iTween.Hash("y", transform.localPosition.y - 7f, "easetype", iTween.EaseType.easeInQuad, "time", 1f, "islocal", true, "onComplete", "fallDone", "onCompleteTarget", gameObject));
  }

  void fallDone()
  {
    gameObject.SetActive(false);
  }
}

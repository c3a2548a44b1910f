/*
 * Turns a horizontal drag into a one-step move of Globe.list_currentIndex: OnDrag records the
 * direction of the first drag movement, and OnPress applies it and clears the flags for the next
 * touch.
 */
using UnityEngine;

public class Move : MonoBehaviour {

    private bool isTouch;
    private bool isRight;
    private bool isLeft;  
    private bool isOnDrag;



    public void OnDrag(Vector2 delta)
    {
        // Only the first delta after a reset is judged; one between -0.5 and 0.5 sets no direction
        // but still latches isTouch.
        if (!isTouch)
        {
            if(delta.x > 0.5)
            {
                isRight = true;
                isOnDrag = true;
            }
            else if(delta.x < -0.5)
            {
                isLeft = true;
                isOnDrag = true;
            }
            isTouch = true;
        }
    }

    private void OnPress()
    {

        // The index can rise to list_count at most and fall to 0 at least.
        if ((Globe.list_currentIndex < Globe.list_count) && (isLeft))
        {
            Globe.list_currentIndex += 1;
            print("左 id " + Globe.list_currentIndex);
            Player player = Player.GetInstance();


            Invoke("OnInitAction", 0.19f);

        }
        if (Globe.list_currentIndex > 0 && (isRight))
        {
            Globe.list_currentIndex -= 1;
            print("右 id " + Globe.list_currentIndex);

            Invoke("OnInitAction", 0.19f);
        }

       
        isTouch = false;
        isLeft = false;
        isRight = false;
    }

    private void OnInitAction()
    {
        Player player = Player.GetInstance();
        
    }

    public void OnClick()
    {
        if (!isOnDrag)
        {
            
        }
        else
        {
            isOnDrag = false;
        }
    }

   
}

/*
 * Lets an order item or the receipt be dragged across the canvas and react to whatever it
 * overlaps. A drag follows the pointer in canvas space and snaps back to its start on release, so
 * a drop only counts through the trigger handlers. Touching "Bag" bags the item, lowers the
 * customer's item counter and asks OrderController for the next item. The receipt touching
 * "wallet" sends the customer walking off and stops the timer.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using System;
/// <summary>
/// Scripts for a draggable object
/// </summary>
public class OrderDragable : MonoBehaviour, IDragHandler, IBeginDragHandler, IEndDragHandler, IPointerClickHandler
{
    //empty vector
    private Vector2 pos;
    /// <summary>
    /// Found by the "Canvas" tag in Start, so drag handling relies on Start having run.
    /// </summary>
    private Canvas myCanvas;
    private Vector3 startPosition;

    void Start()
    {
        //getting canvas component
        myCanvas = GameObject.FindGameObjectWithTag("Canvas").GetComponent<Canvas>();
    }
   
    public void OnPointerClick(PointerEventData eventData)
    {
    }

    public void OnBeginDrag(PointerEventData eventData)
    {

        // Stored so OnEndDrag can return the item to its slot.
        startPosition = GetComponent<RectTransform>().localPosition;
        SoundManager.Instance.Play_OneShot(SoundManager.Instance.currency2);
        gameObject.GetComponent<TransitionScale>().enabled = false;
        if(GamePlay.Instance.tutorial == 1)
        {
            if (transform.name == "reciept")
            {
                GamePlay.Instance.tutReceipt.SetActive(false);

            }
            else
            {
                GamePlay.Instance.tutItem.SetActive(false);
                GamePlay.Instance.tutNumbers.SetActive(false);

            }
        }
        
        

    }

    public void OnDrag(PointerEventData eventData)
    {
        
        //used to get position from tapped point to the drawing plane
        RectTransformUtility.ScreenPointToLocalPointInRectangle(myCanvas.transform as RectTransform, Input.mousePosition, myCanvas.worldCamera, out pos);


        transform.position = myCanvas.transform.TransformPoint(pos);
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        Vector3 tempCurrentPos = GetComponent<RectTransform>().localPosition;

        // The item snaps back even after a successful drop; by then the trigger has already
        // deactivated it.
        GetComponent<RectTransform>().localPosition = startPosition;
        gameObject.GetComponent<TransitionScale>().enabled = true;

    }

    void OnTriggerEnter2D(Collider2D other)
    {
        
        if (other.name == "Bag")
        {
            GamePlay.Instance.poof.SetActive(true);
            SoundManager.Instance.Play_OneShot(SoundManager.Instance.poof);
            Customer.Instance.itemCounter--;
            gameObject.GetComponent<TransitionScale>().enabled = false;
            gameObject.GetComponent<OrderDragable>().enabled = false;
            gameObject.SetActive(false);
            // Reset while inactive, so the object starts at its parent's origin when PrepareOrder
            // shows it again.
            transform.localPosition = new Vector2(0, 0);
            other.gameObject.GetComponent<TransitionScale>().enabled = false;

            OrderController.instance.PrepareOrder();
        }
        if (other.name == "wallet" && transform.name == "reciept")
        {
            GamePlay.Instance.starBurst3.SetActive(true);
            gameObject.GetComponent<TransitionScale>().enabled = false;
            other.gameObject.GetComponent<TransitionScale>().enabled = false;
            gameObject.SetActive(false);
            other.gameObject.SetActive(false);
            GamePlay.Instance.cashMachineOpen.SetActive(false);
            OrderController.instance.isCalculatorIn = false;
            Customer.Instance.customers[Customer.Instance.CustomerNumber].Stop();
            // The second TransitionMove on the customer moves the customer away from the counter.
            Customer.Instance.transform.GetChild(Customer.Instance.CustomerNumber).GetComponents<TransitionMove>()[1].playForward();
            Customer.Instance.customers[Customer.Instance.CustomerNumber].Play("Walk");
            Customer.Instance.customers[Customer.Instance.CustomerNumber].gameObject.transform.rotation = Quaternion.Euler(0,90,0);
            GamePlay.Instance.moneyOnMachine.text = String.Empty;
            GamePlay.Instance.StopTimer();

        }



    }

    void OnTriggerExit2D(Collider2D other)
    {
        if (other.name == "Bag")
        {
            // Clearing of the poof and star effects that OnTriggerEnter2D switched on is handed to
            // GamePlay.
            GamePlay.Instance.ResetPoofEffect();

        }
        if (other.name == "wallet" && transform.name == "reciept")
        {
            GamePlay.Instance.ResetStars();

        }
    }



}

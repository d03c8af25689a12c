/*
 * Horizontal band of the screen that turns swipes into page turns in a book. The static helpers
 * look up the GameObject named PageSwipe on each call, to show or hide it or to set or get its
 * book. A touch turns at most one page: once the finger has moved more than 5% of the screen width
 * from where it started, a move right goes back a page and a move left goes forward, and
 * swipeComplete blocks any further turn until the next touch.
 */
using UnityEngine;

public class SwipePage : SimpleGUIElement
{
    public float minRelY = 0.2f;
    public float maxRelY = 0.85f;

    protected BookMgr currentBook;
    protected float screenYMin;
    protected float screenYMax;
    protected Vector2 posActivated;
    protected bool swipeComplete;

    public override void init()
    {
        guiLayer = -1;

        screenYMin = minRelY * Screen.height;
        screenYMax = maxRelY * Screen.height;

        SimpleGUI.instance.addElement(this);
    }

    public override bool processActivated(Vector2 pos, int fingerId)
    {
        posActivated = pos;
        swipeComplete = false;
        return true;
    }

    static public void setPageSwipeEnabled(bool b)
    {
        SwipePage sp = GameObject.Find("PageSwipe").GetComponent<SwipePage>();
        if(b)
            sp.show();
        else
            sp.hide();
    }

    static public void setBook(BookMgr book)
    {
        SwipePage sp = GameObject.Find("PageSwipe").GetComponent<SwipePage>();
        sp.setCurrentBook(book);
    }

    static public BookMgr getBook()
    {
        SwipePage sp = GameObject.Find("PageSwipe").GetComponent<SwipePage>();
        return sp.currentBook;
    }

    public void setCurrentBook(BookMgr book)
    {
        // Setting a book also marks the swipe complete, so a touch already in progress can't turn
        // a page in the new book.
        swipeComplete = true;
        currentBook = book;
    }

    public override bool processActiveContinued(Vector2 pos, Vector2 posDelta, int fingerId)
    {
        if(swipeComplete) return false;

        // On a 1024-wide screen, moving more than 51.2 pixels right of the start point turns back
        // a page.
        if((pos.x - posActivated.x) > (0.05 * Screen.width))
        {
            turnPageBackward();
            swipeComplete = true;
        }
        else if((posActivated.x - pos.x) > (0.05f * Screen.width))
        {
            turnPageForward();
            swipeComplete = true;
        }

        return true;
    }

    public override bool processDeactivated(Vector2 pos, int fingerId)
    {
        return true;
    }

    public override bool processReleased(Vector2 pos, int fingerId)
    {
        return true;
    }

    public void turnPageForward()
    {
        // currentBook must be set first; the page sound plays only when the book reports that the
        // page turned.
        bool b = currentBook.nextPage();
        if(b) audio.Play();
    }

    public void turnPageBackward()
    {
        bool b = currentBook.previousPage();
        if(b) audio.Play();
    }

    override public bool isInBounds(Vector2 pos, int fingerId)
    {
        if(pos.y < screenYMin) return false;
        if(pos.y > screenYMax) return false;
        return true;
    }
}

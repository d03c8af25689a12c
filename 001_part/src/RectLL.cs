using UnityEngine;

/// <summary>
/// my own version of rectangle that starts at 0,0
/// </summary>
public class RectLL
{
    //members - made public for performance (same as the table version)
    public float left;
    public float bottom;
    /// <summary>
    /// right and top are stored alongside width and height, and every setter must keep both pairs
    /// in step.
    /// </summary>
    public float right; //where right = left + width
    public float top; //top where top = bottom + height

    float width;
    float height;


    /// <summary>
    /// Origin is the lower-left corner; y grows upward.
    /// </summary>
    public RectLL(
        float left,
        float bottom,
        float width,
        float height)
    {
        this.left = left;
        this.bottom = bottom;

        this.width = width;
        this.height = height;

        this.right = left + width;
        this.top = bottom + height;
    }

    public void Set(
        float left,
        float bottom,
        float width,
        float height)
    {
        this.left = left;
        this.bottom = bottom;

        this.width = width;
        this.height = height;

        this.right = left + width;
        this.top = bottom + height;
    }

    public bool Contains(Vector2 pos)
    {
        // Edges count as inside.
        if (pos.x >= left &&
            pos.x <= left + width &&
            pos.y >= bottom &&
            pos.y <= bottom + height)
        {
            return true;
        }
        return false;
    }

    public bool Contains(float x, float y)
    {
        if (x >= left &&
            x <= left + width &&
            y >= bottom &&
            y <= bottom + height)
        {
            return true;
        }
        return false;
    }

    public Vector2 getCenter()
    {
        // Example: (10, 20, 100, 40) has its centre at (60, 40).
        return new Vector2(left + width / 2, bottom + height / 2);
    }
    //many shortcuts for snapping
    public Vector2 getLowerLeft()
    {
        return new Vector2(left, bottom);
    }

    public Vector2 getUpperLeft()
    {
        return new Vector2(left, bottom + height);
    }

    public Vector2 getLowerRight()
    {
        return new Vector2(left + width, bottom);
    }
    public Vector2 getLowerRightOffsetY(float offset)
    {
        return new Vector2(left + width, bottom + offset);
    }

    public Vector2 getUpperRight()
    {
        return new Vector2(left + width, bottom + height);
    }

    public Vector2 getUpperRightWithOffset(Vector2 offset)
    {
        return new Vector2(left + width + offset.x, bottom + height + offset.y);
    }

    public Vector2 getSize()
    {
        return new Vector2(width, height);
    }

    public Vector2 getHalfSize()
    {
        return new Vector2(width * 0.5f, height * 0.5f);
    }

    public float getWidth()
    {
        return width;
    }

    public float getHeight()
    {
        return height;
    }

    /// <summary>
    /// Grows this rect to also cover r; it never shrinks.
    /// </summary>
    public void merge(RectLL r)
    {
        Vector2 pos1 = r.getLowerLeft();
        Vector2 pos2 = r.getUpperRight();

        //expand me bottom/left if r goes over me
        if (pos1.x < left)
            left = pos1.x;

    
        // Moving left or bottom leaves the old upper-right in place, because right and top are
        // stored separately.
        if (pos1.y < bottom)
            bottom = pos1.y;

        //expand up/right if r goes over me
        Vector2 posMyUpperRight = new Vector2(right, top);
        if (pos2.x > posMyUpperRight.x)
            right = pos2.x;

        if (pos2.y > posMyUpperRight.y)
            top = pos2.y;

        //also need to adjust width/height
        width = right - left;
        height = top - bottom;
    }

    /// <summary>
    /// Adds size to the right and moves the bottom down; left and top stay fixed.
    /// </summary>
    public void expand(float size)
    {
        //expand to the right and down
        right += size;

        bottom -= size;

        //also need to adjust width/height
        width = right - left;
        height = top - bottom;
    }

    public void expand(float sizeX, float sizeY)
    {
        //expand to the right and down
        right += sizeX;

        bottom -= sizeY;

        //also need to adjust width/height
        width = right - left;
        height = top - bottom;
    }

    public override string ToString()
    {
        return "RectLL: " + left + ", " + bottom + ", " + width + "," + height;
    }
}

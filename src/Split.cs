/// <summary>
/// Small data holders: a clip paired with an effect type, RGB colours, a float point and a 3D
/// point, and ForOut wrappers. Each wrapper pairs a value with a calculated value, or for
/// rectangles with an ID, and carries a frame index that starts at -1.
/// </summary>
public class CDamagedObjAndEffType
{
public int EffectType;
public CAniClipManager Data;
}

public class mycolor
{
    /// <summary>
    /// The default constructor leaves each channel at 255, while the byte and int constructors
    /// divide by 255. So new mycolor() holds 255 per channel and new mycolor(255, 255, 255) holds
    /// 1.
    /// </summary>
    public float r = 255f;
    public float g = 255f;
    public float b = 255f;
    public mycolor()
    {
    }
    public mycolor(byte rr, int gg, int bb)
    {
        r = (float)rr/255;
        g = (float)gg / 255;
        b = (float)bb / 255;
    }
    /// <summary>
    /// Float channels are stored as given, with no scaling.
    /// </summary>
    public mycolor(float rr, float gg, float bb)
    {
        r = rr;
        g = gg;
        b = bb;
    }
    public mycolor(int rr, int gg, int bb)
    {
        r = (float)rr / 255;
        g = (float)gg / 255;
        b = (float)bb / 255;
    }
    public mycolor(mycolor tmp)
    {
        r = tmp.r;
        g = tmp.g;
        b = tmp.b;
    }
}
public class mycolorF
{
    public float r;
    public float g;
    public float b;
    public mycolorF()
    {
    }
}


public struct PointF
{
public float x;
public float y;
public PointF(float xx, float yy)
{
    this.x = xx;
    this.y = yy;
}
}

public class Point3F
{
public float x;
public float y;
public float z; 
}

public class PointForOut
{
public Point data;
public PointF calData;
/// <summary>
/// A frame of -1 marks that no frame has been set yet.
/// </summary>
public int frame = -1;
}

public class PointFForOut
{
public PointF data;
public PointF calData;
public int frame = -1;
}

public class floatForOut
{
public float data;
public float calData;
public int frame = -1;
}

public class intForOut
{
public int data;
public float calData;
public int frame = -1;
}

public class RectFForOut
{
public RectangleF data = new RectangleF();
public int ID = 0;
public int frame = -1;
}

public class MyColorForOut
{
public mycolor data = new mycolor();
public mycolorF calData = new mycolorF();
public int frame = -1;
}

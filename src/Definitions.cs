/// <summary>
/// Plain value structs for integer and float rectangles (position, width, height) and integer
/// points.
/// </summary>
public struct Rectangle
{
  public int x;
  public int y;
  public int w;
  public int h;
}
public struct RectangleF
{
  public float x;
  public float y;
  public float w;
  public float h;
}
public struct Point
{
  public int x;
  public int y;
}

/// <summary>
/// One row of the uitutor table; each field is set by reflection from the header column of its
/// name, and unmatched columns are skipped.
/// </summary>
public class UitutorModel
{
    public string desc;
    public int align;
    public float chatX;
    public float chatY;
    public string face;
    public int skip;
    public int interrupt;
    public float wait;
    public int direction;
    public float x;
    public float y;
    public float x1;
    public float x2;
    public float y1;
    public float y2;
    public string nofifyObj;
    public string notifyFunc;
}

/// <summary>
/// A ball rolled at the hero from a segment's spawn sequence: hit back, it is tossed through the
/// enemies on that side and its flight counts toward toss goals.
/// </summary>
public class BallDefinition
{
    public string name;
    public string prefabName;
    public float speed;
    public float tossSpeed;
    public float strength;
    public float depth;
    public float height;
}

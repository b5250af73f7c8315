// Stand-in for Unity's UnityEngine.Quaternion: no rotation maths, it keeps the Euler angles it was made from.
namespace UnityEngine
{
    /// <summary>
    /// A rotation kept plainly as Euler angles; the default value is the identity.
    /// </summary>
    public struct Quaternion
    {
        public Vector3 eulerAngles;

        public static Quaternion identity { get { return new Quaternion(); } }

        public static Quaternion Euler(float x, float y, float z)
        {
            return Euler(new Vector3(x, y, z));
        }

        public static Quaternion Euler(Vector3 euler)
        {
            Quaternion q = new Quaternion();
            q.eulerAngles = euler;
            return q;
        }

        public override string ToString()
        {
            return eulerAngles.ToString();
        }
    }
}

/// <summary>
/// Physics and shop grades of a ball, read from the items config.
/// </summary>
public class BallProperty : ItemProperty
{
	public float bounciness;
	public float dynamicFriction;
	public float staticFriction;
	public float mass;
	public float power;
	public float control;
	public float maxSpeed;
	public float minSpeed;
	public float spin;
	public string ballName;
	public int massGrade;
	public int speedGrade;
	public int controlGrade;
}

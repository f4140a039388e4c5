/// <summary>
/// Holds a single jump force value as a plain public field.
/// </summary>
public class VConfig
{
    public float JumpForce;
}

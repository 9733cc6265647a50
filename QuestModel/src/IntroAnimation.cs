/// <summary>
/// Restart, Enable and Disable operations for an intro animation.
/// </summary>
public interface IntroAnimation
{
        void Restart();
        void Enable();
        void Disable();
}

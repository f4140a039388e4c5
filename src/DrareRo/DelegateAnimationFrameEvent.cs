/*
 * Declares a callback taking an int frame index and returning nothing.
 */
namespace DrareRo
{
    public delegate void DelegateAnimationFrameEvent(int frameIndex);
}

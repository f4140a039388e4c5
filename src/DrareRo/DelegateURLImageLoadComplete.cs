/*
 * Declares a callback receiving only a success flag and returning nothing.
 */
namespace DrareRo
{
    public delegate void DelegateURLImageLoadComplete(bool isSuccess);
}

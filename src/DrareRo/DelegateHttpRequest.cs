/*
 * Declares a callback receiving a response string and returning nothing.
 */
namespace DrareRo
{
    public delegate void DelegateHttpRequest(string responseStr);
}

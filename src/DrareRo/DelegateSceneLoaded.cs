/*
 * Declares a parameterless, void callback type inside the DrareRo namespace.
 */
namespace DrareRo
{
    public delegate void DelegateSceneLoaded();
}

/*
 * Declares a callback receiving one WWW object and returning nothing.
 */
using UnityEngine;

namespace DrareRo
{
    public delegate void DelegateHttpLoading(WWW HttpObject);
}

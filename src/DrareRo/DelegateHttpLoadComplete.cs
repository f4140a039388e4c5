/*
 * Declares a callback receiving a WWW object plus a success flag.
 */
using UnityEngine;
namespace DrareRo
{
    public delegate void DelegateHttpLoadComplete(WWW HttpObject,bool isSuccess);
}

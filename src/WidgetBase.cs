/*
 * Base for pooled widgets. The pool calls RelaseWidget on release, and by default it does nothing.
 */
using UnityEngine;
using UnityEngine.UI;

public class WidgetBase : MonoBehaviour
{
    public virtual void RelaseWidget()
    {}
}

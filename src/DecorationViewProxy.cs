/*
 * Destroys the decoration's topmost ancestor when this renderer leaves every camera's view.
 * bVisible makes an object that starts off-screen survive until it has been seen at least once.
 */
using UnityEngine;

public class DecorationViewProxy : MonoBehaviour
{
    bool bVisible = false;
    void OnBecameVisible()
    {
        bVisible = true;
    }

    void OnBecameInvisible()
    {
        if (bVisible)
        {
            Transform parent = gameObject.transform;

            while (parent.parent != null)
            {
                parent = parent.parent;
            }
            Destroy(parent.gameObject);
        }
    }
}

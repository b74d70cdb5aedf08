/*
 * Fades a hint arrow once the player releases more than 0.5 world units below the press point,
 * then removes this component so it acts only once.
 */
using UnityEngine;

public class DesvanecerFlecha : MonoBehaviour {

    public GameObject flecha;
    private Vector3 curPosition;

    private void OnMouseDown()
    {
        Vector3 mousePosScreen = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0);
        curPosition = Camera.main.ScreenToWorldPoint(mousePosScreen);
    }

    private void OnMouseUp()
    {
        // With no arrow left, the component removes itself.
        if (flecha == null)
        {
            Destroy(this);
        }
        else
        {
            Vector3 mousePosScreen = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0);
            Vector3 releasePosition = Camera.main.ScreenToWorldPoint(mousePosScreen);

            float dy = curPosition.y - releasePosition.y;

            if (dy > 0.5f)
            {
                flecha.GetComponent<Animation>().Play("Desvanecer");
                Destroy(this);
            }
        }
    }
}

/*
 * Closes the download notice by destroying its own GameObject when acknowledged.
 */
using UnityEngine;

public class NewVersionBackgroundDownloadWindowBehaviour : MonoBehaviour
{
    public void Ok()
    {
        Destroy(gameObject);
    }
}

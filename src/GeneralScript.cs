using UnityEngine;

/// <summary>
/// Present in the scene only to let an operator leave the kiosk.
/// </summary>
public class GeneralScript : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // Kills the process outright, so no shutdown callbacks or pending file writes run.
            System.Diagnostics.Process.GetCurrentProcess().Kill();
        }
    }
}

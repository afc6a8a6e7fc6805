/*
 * Restarts play by reloading the active scene through its build index.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class ReloadHandler : MonoBehaviour
{
    public void Reload() {
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
    }
}

/*
 * After a one-second pause, shows each developer's picture in array order, plays their clip a
 * second later, hides the picture three seconds after that, then loads the "Main" scene.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

[RequireComponent(typeof(AudioSource))]
public class Credits : MonoBehaviour
{
    [System.Serializable]
    public class Developer
    {
        public Image picture;
        public AudioClip clip;
    }

    [SerializeField]
    private Developer[] developers = new Developer[4];

    private AudioSource source;
    
    private void Awake()
    {
        source = GetComponent<AudioSource>();
    }

    private void Start()
    {
        StartCoroutine(PlayCredits());
    }

    private IEnumerator PlayCredits()
    {
        yield return new WaitForSeconds(1);
        
        for (int i = 0; i < developers.Length; i++)
        {
            var dev = developers[i];
            dev.picture.enabled = true;
            yield return new WaitForSeconds(1);
            source.clip = dev.clip;
            source.Play();
            yield return new WaitForSeconds(3);
            dev.picture.enabled = false;
        }
        
        SceneManager.LoadScene("Main");
    }
}

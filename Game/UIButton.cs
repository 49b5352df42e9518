/*
 * Adds a scale punch and a click sound to a Unity Button, then fires a serialized UnityEvent
 * either right away or after the punch finishes. Awake finds or adds the Button, and Start hooks
 * up the click handler.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using System.Collections;
using DG.Tweening;

/// <summary>
/// Button component that has a punch effect when clicked
/// </summary>
[RequireComponent(typeof(Image)), RequireComponent(typeof(Button))]
public class UIButton : MonoBehaviour
{
    [SerializeField] UnityEvent _pressEvent;
    [SerializeField] Button _button;

    [Header("Click Animation Settings")]

    // Enabling this will activate after the tween is set to complete.
    [SerializeField] bool _callEventAfterAnimation;
    [SerializeField] float _punchScale;
    [SerializeField] float _punchDuration;

    [Header("Click Audio Settings")]
    [SerializeField] AudioID _audioToPlay;

    public virtual void Awake()
    {
        if (_button == null)
        {
            _button = GetComponent<Button>();
        }

        if (_button == null)
        {
            _button = gameObject.AddComponent<Button>();
        }
    }

    public virtual void Start()
    {
        _button.onClick.AddListener(OnButtonClick);
    }

    protected virtual void OnButtonClick()
    {
        // Killing running tweens and resetting the scale keeps rapid clicks from stacking punches
        // and drifting the scale.
        transform.DOKill();
        transform.localScale = Vector3.one;
        // SetUpdate(true) and WaitForSecondsRealtime both run on unscaled time, so the button
        // still animates and fires its event while Time.timeScale is 0.
        transform.DOPunchScale(Vector3.one * _punchScale, _punchDuration, 10).SetUpdate(true);
        Singleton<AudioManager>.Instance.PlayOneShot(_audioToPlay);

        float buttonPressDelay = 0f;
        if (_callEventAfterAnimation)
        {
            buttonPressDelay = _punchDuration;
        }

        StartCoroutine(CallEvent(buttonPressDelay));
    }

    protected virtual IEnumerator CallEvent(float waitTime)
    {
        yield return new WaitForSecondsRealtime(waitTime);
        _pressEvent.Invoke();
    }
}

/*
 * Spring-return slider that reports a value centred at 0.5. It mirrors the Scrollbar only while a
 * pointer holds it, and snaps back to the centre on release, enable and disable.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class ManipulatorScrollbar : MonoBehaviour, IPointerUpHandler, IPointerDownHandler {
  public bool pressed;
  public float value = 0.5f;
  private void Awake() {
    GetComponent<Scrollbar>().value = .5f;
    value = 0.5f;
    pressed = false;
  }

  private void Update() {
    // The Scrollbar is read only while pressed, so the value drops back to 0.5 as soon as the
    // pointer lifts.
    if(pressed)
      value = GetComponent<Scrollbar>().value;
  }

  public void OnPointerDown( PointerEventData eventData ) {
    pressed = true;
  }
  public void OnPointerUp( PointerEventData eventData ) {
    pressed = false;
    GetComponent<Scrollbar>().value = .5f;
    value = 0.5f;
  }

  private void OnEnable() {
    GetComponent<Scrollbar>().value = .5f;
    value = 0.5f;
    pressed = false;
  }
  private void OnDisable() {
    GetComponent<Scrollbar>().value = .5f;
    value = 0.5f;
    pressed = false;
  }
}

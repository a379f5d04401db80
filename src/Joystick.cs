/*
 * Turns pointer drags into stick input: impulse for strength from 0 to 1, xImpulse for the
 * horizontal share from -1 to 1, and xDirection and yDirection for the signs. OnPointerDown
 * records where the touch began, OnDrag passes each position to MoveStick, and OnPointerUp sets
 * the outputs back to zero. In static mode the offset is measured from the joystick's own screen
 * position and the stick is placed in world space through cam. Otherwise the offset is measured
 * from the touch start and the position is set directly in screen coordinates.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;

public class Joystick : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IDragHandler {

   public static Joystick Instance;
   public GameObject stick;
   public GameObject _mainParent;
   public Camera cam;
   public Transform center;
   private double fullLength;
   private double k;
   private double xC;
   private double yC;
   public double impulse;
   public double xImpulse;

   public int yDirection;
   public int xDirection;

   private bool _isPressed;
   public GameObject myJoystick;
   private Vector2 startTouchPosition;
   public bool joysticStatic;
   /// <summary>
   /// Maximum stick travel. Start sets it to a quarter of the joystick width, so a width of 200
   /// gives 50.
   /// </summary>
   float radius = 1;

   void Start() {
      _isPressed = false;

      radius = myJoystick.GetComponent<RectTransform>().sizeDelta.x / 4;
   }

   void OnDisable() {
      if (Instance == this) {
         Instance = null;
      }
   }

   /// <summary>
   /// Claims Instance only when it is free, and OnDisable releases it only if this object holds it.
   /// </summary>
   void OnEnable() {
      if (Instance == null) {
         Instance = this;
      }
      if (joysticStatic) {
         myJoystick.SetActive(true);
         stick.SetActive(true);
      }
   }

   public void OnPointerDown(PointerEventData eventData) {
      _isPressed = true;
      startTouchPosition = eventData.position;
   }

   public void OnPointerUp(PointerEventData eventData) {
      // Clears the outputs so a released stick stops driving. In static mode the stick also snaps
      // back to center.
      _isPressed = false;
      impulse = 0;
      yDirection = 0;
      xDirection = 0;
      if (joysticStatic) {
         stick.transform.position = center.position;
      } else {
      }
   }

   public void OnDrag(PointerEventData data) {
      MoveStick(data.position, startTouchPosition);
   }

   void OnTouchStay(Vector3 _position) {
      _isPressed = true;
      if (joysticStatic) {

      } else {
         stick.SetActive(true);
         myJoystick.SetActive(true);
      }
      MoveStick(_position, startTouchPosition);
   }
   void OnTouchEnd(Vector3 _position) {
      _isPressed = false;
      impulse = 0;
      yDirection = 0;
      xDirection = 0;
      if (joysticStatic) {
         stick.transform.localPosition = Vector2.zero;
      } else {
         stick.SetActive(false);
         myJoystick.SetActive(false);
      }
   }
   void OnTouchExit(Vector3 _position) {
      _isPressed = false;
      impulse = 0;
      yDirection = 0;
      xDirection = 0;
      if (joysticStatic) {
      } else {
         stick.SetActive(false);
         myJoystick.SetActive(false);
      }
   }
   /// <summary>
   /// Inside the radius the stick follows the touch and impulse is distance divided by radius.
   /// Beyond it the stick is clamped to the circle and impulse is 1. With a radius of 50, an offset
   /// of 25 gives impulse 0.5, and an offset of 100 gives impulse 1 with the stick placed 50 units
   /// along that direction.
   /// </summary>
   private void MoveStick(Vector2 _touchPosition, Vector2 _startTouchPosition) {
      if (joysticStatic) {
         // Measures the touch against the joystick's screen point, so startTouchPosition plays no
         // part in static mode.
         Vector2 screenPoints = cam.WorldToScreenPoint(myJoystick.GetComponent<RectTransform>().position);
         Vector2 diff = new Vector2(_touchPosition.x - screenPoints.x, _touchPosition.y - screenPoints.y);
         double length = Math.Sqrt(diff.x * diff.x + diff.y * diff.y);
         if (length < radius) {
            stick.transform.position = cam.ScreenToWorldPoint(_touchPosition);
            // Z is forced to 0 so the stick stays on the canvas plane after ScreenToWorldPoint.
            stick.transform.position = new Vector3(stick.transform.position.x, stick.transform.position.y, 0.0f);
            impulse = length / radius;
         } else {

            Vector2 start = diff.normalized;
            Vector2 result = start * radius;
            stick.transform.position = cam.ScreenToWorldPoint(result + screenPoints);
            stick.transform.position = new Vector3(stick.transform.position.x, stick.transform.position.y, 0.0f);
            impulse = 1;
         }
         // xImpulse is the horizontal offset divided by radius, clamped to -1..1, and an offset of
         // exactly 0 counts as direction 1. For example, a radius of 50 with diff.x of -20 gives
         // xImpulse -0.4 and xDirection -1.
         if (diff.x < 0) {
            if (diff.x < -radius) {
               xImpulse = -1;
            } else {
               xImpulse = diff.x / radius;
            }
            xDirection = -1;
         } else {
            if (diff.x > radius) {
               xImpulse = 1;
            } else {
               xImpulse = diff.x / radius;
            }
            xDirection = 1;
         }
         // yDirection records only the sign, and no vertical magnitude is kept.
         if (diff.y < 0) {
            yDirection = -1;
         } else {
            yDirection = 1;
         }
      } else {
         Vector2 touchPosition = new Vector2(_touchPosition.x, _touchPosition.y);
         double length = Math.Sqrt((touchPosition.x - _startTouchPosition.x) * (touchPosition.x - _startTouchPosition.x) + (touchPosition.y - _startTouchPosition.y) * (touchPosition.y - _startTouchPosition.y));
         if (length < radius) {
            stick.transform.position = new Vector2(touchPosition.x, touchPosition.y);
            impulse = length / radius;
         } else {
            // The clamped point is the start position plus the unit direction times radius.
            Vector2 start = (touchPosition - _startTouchPosition).normalized;
            Vector2 result = _startTouchPosition + start * radius;
            stick.transform.position = result;
            impulse = 1;
         }
         if (touchPosition.x - _startTouchPosition.x < 0) {
            if (touchPosition.x - _startTouchPosition.x > -radius) {
               xImpulse = (touchPosition.x - _startTouchPosition.x) / radius;
            } else {
               xImpulse = -1;
            }
            xDirection = -1;
         } else {
            if (touchPosition.x - _startTouchPosition.x < radius) {
               xImpulse = (touchPosition.x - _startTouchPosition.x) / radius;
            } else {
               xImpulse = 1;
            }
            xDirection = 1;
         }
         if (touchPosition.y < _startTouchPosition.y) {
            yDirection = -1;
         } else {
            yDirection = 1;
         }
      }
   }
}

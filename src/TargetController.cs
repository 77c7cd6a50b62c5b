/*
 * Each frame moves this object to the mouse cursor's position, converted from screen to world
 * coordinates through the main camera.
 */
using UnityEngine;

namespace LudumDare48 {
    public class TargetController : MonoBehaviour {
        [SerializeField]
        private float _speed = 150;

        [SerializeField]
        private Vector2 _mousePosition;
        [SerializeField]
        private Vector2 _targetPosition;


        private void Start() {

        }

        private void Update() {
            _mousePosition = Input.mousePosition;
            _targetPosition = Camera.main.ScreenToWorldPoint(_mousePosition);

            transform.position = _targetPosition;
        }
    }

}

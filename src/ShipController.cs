/*
 * Drives the player's ship: thrust from input events, a life count shown through sprites, and gems
 * that buy back lives. Start subscribes to the input listener's event and keeps physics off.
 * StartNewGame resets lives and position and turns physics on, but input is ignored until
 * StartControlling is called. Each collision costs a life, and reaching zero raises OnDeath and
 * shuts control and physics down.
 */
using UnityEngine;

namespace LudumDare48 {
    public class ShipController : MonoBehaviour {
        public delegate void DelegateOnDeath();

        [Header("Settings")]
        [SerializeField]
        private float _directionForce = 0.1f;
        [SerializeField]
        private float _maxVelocity = 10;
        [SerializeField]
        private float _speedRotation = 2;
        [SerializeField]
        private float _crashImpulse = 1;

        [Header("Health")]
        [SerializeField]
        private int _maxLifes = 3;
        [SerializeField]
        private int _lifes = 3;


        [Header("Debugs")]
        [SerializeField]
        private bool _canControl = true;

        [SerializeField]
        private PlayerInputListener _playerInputListener;
        [SerializeField]
        private Rigidbody2D _rigidbody2D;
        [SerializeField]
        private SpriteRenderer _spriteRenderer;
        [SerializeField]
        private AudioController _audioController;
        [SerializeField]
        private Sprite[] _spriteHealthStatus;

        [SerializeField]
        private int _diamonds;

        [SerializeField]
        private PlayerInputData _lastInput;

        [SerializeField]
        private Vector3 _aimTarget;
        [SerializeField]
        private float _targetAngle;
        private Coroutine _coroutineCrash;

        [SerializeField]
        private GameObject _goClaw;

        [Header("Fire")]
        [SerializeField]
        private GameObject _goFireLeft;
        [SerializeField]
        private GameObject _goFireRight;
        [SerializeField]
        private GameObject _goFireUp;
        [SerializeField]
        private GameObject _goFireDown;


        public DelegateOnDeath OnDeath;

        private void Awake() {
            _canControl = false;
        }

        private void Start() {
            if (_rigidbody2D == null) {
                _rigidbody2D = GetComponent<Rigidbody2D>();
            }

            if (_playerInputListener == null) {
                _playerInputListener = FindObjectOfType<PlayerInputListener>();
            }
            // This pairs with the unsubscribe in OnDestroy, so the listener keeps no handler
            // pointing at a destroyed ship.
            _playerInputListener.OnInput += ProcessInput;

            _rigidbody2D.simulated = false;
            _canControl = false;
        }

        private void OnDestroy() {
            _playerInputListener.OnInput -= ProcessInput;
        }

        private void ProcessInput(PlayerInputData input) {
            if (_canControl == false) {
                return;
            }
            _lastInput = input;


            // Each flame shows on the side opposite the thrust: moving right lights the left
            // flame, and moving up lights the lower one.
            _goFireLeft.SetActive(_lastInput.Move.x > 0);
            _goFireRight.SetActive(_lastInput.Move.x < 0);
            _goFireDown.SetActive(_lastInput.Move.y > 0);
            _goFireUp.SetActive(_lastInput.Move.y < 0);

            _rigidbody2D.AddForce(_lastInput.Move * _directionForce);

            // Only vertical speed is capped, and the cap is uneven: with _maxVelocity at 10, the
            // ship may fall at 10 but rises at most at 5.
            _rigidbody2D.velocity = new Vector2(_rigidbody2D.velocity.x, Mathf.Clamp(_rigidbody2D.velocity.y, -_maxVelocity, _maxVelocity / 2.0f));

            // SOUND OF PROPULSOR
            if (_lastInput.Move.x != 0 || _lastInput.Move.y != 0) {
                _audioController.PlayShipPropulsor();
            }
        }

        public void StartNewGame() {
            _lifes = _maxLifes;
            // The sprite index is the number of lives lost. A fresh game shows index 0, and the
            // array needs _maxLifes + 1 entries, with the last one shown at zero lives.
            _spriteRenderer.sprite = _spriteHealthStatus[_maxLifes - _lifes];

            _rigidbody2D.velocity = Vector2.zero;
            transform.position = Vector3.zero;

            _rigidbody2D.simulated = true;
        }

        private void OnCollisionEnter2D(Collision2D collision) {
            if (collision.gameObject.layer == LayerMask.NameToLayer("Wall")) {
                bool leftCollision = transform.position.x < 0;  // collided on the left side
                // Walls push the ship back toward x = 0, so a ship left of centre gets a +x
                // impulse.
                _rigidbody2D.AddForce(new Vector2(leftCollision ? 1 : -1, 0) * _crashImpulse, ForceMode2D.Impulse);
            }

            _lifes--;

            // Ten stored gems cancel the hit: at 1 life with 12 gems, the ship drops to 0, returns
            // to 1 and keeps 2 gems.
            if (_diamonds >= 10) {
                _lifes++;
                _diamonds -= 10;
            }

            if (_lifes > 0) {
                // The ouch sound plays only when the ship survives, while the bone sound plays on
                // every hit.
                _audioController.PlayOuch();
            }

            _audioController.PlayCollisionBone();

            _spriteRenderer.sprite = _spriteHealthStatus[_maxLifes - _lifes];

            if (_lifes == 0) {
                // Control, flames and physics turn off here until the next game.
                OnDeath?.Invoke();

                _diamonds = 0;
                _canControl = false;
                _rigidbody2D.simulated = false;

                _goFireLeft.SetActive(false);
                _goFireRight.SetActive(false);
                _goFireDown.SetActive(false);
                _goFireUp.SetActive(false);
            }
        }

        public Vector2 GetSpeed() {
            return _rigidbody2D.velocity;
        }

        public void AddDiamond() {
            _audioController.PlayCollisionDiamond();

            _diamonds++;

            // At 10 gems with a life missing, ten gems become one life and the sprite moves back
            // one health step.
            if (_diamonds >= 10) {
                // At full lives gems keep adding up past 10 and are spent on the next hit.
                if (_lifes < _maxLifes) {
                    _lifes++;

                    _audioController.PlayNewLife();
                    _diamonds -= 10;
                }

                _spriteRenderer.sprite = _spriteHealthStatus[_maxLifes - _lifes];
            }
        }

        public int GetDiamonds() {
            return _diamonds;
        }

        /// <summary>
        /// This is the only place that turns input back on after Awake, Start or a death has turned
        /// it off.
        /// </summary>
        public void StartControlling() {
            _canControl = true;
        }
    }

}

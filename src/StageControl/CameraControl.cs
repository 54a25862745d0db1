/*
 * Moves the camera toward a target object and keeps it inside horizontal limits, with optional
 * vertical and depth limits. It also places wall objects at the visible screen edges. Awake snaps
 * the player walls and bounce walls to the left and right viewport edges. FixedUpdate then eases
 * the camera toward the target each physics step and clamps x between _minX and _maxX. Those
 * limits are set only by resetCamEdge, so it must run before following makes sense; until then
 * both are 0 and x is pinned to 0. Sounds play through AudioSources found on named child objects.
 * The respawn getters fall back to Vector3.zero when a marker is unassigned.
 */
using UnityEngine;
using CharController;

namespace StageControl
{
    public class CameraControl : MonoBehaviour
    {
        public GameObject target;
        public GameObject leftEdge;
        public GameObject rightEdge;
        public bool useWithYAxis;
        public bool useWithZAxis;
        public float minZPos;
        public float maxZPos;
        public float minYPos;
        public float maxYPos;
        /// <summary>
        /// _x, _y and _z form the goal position that FixedUpdate lerps toward. _minX and _maxX are
        /// the allowed range for the camera centre's x, derived from the edge objects and the view
        /// width.
        /// </summary>
        float _x, _y, _z, _minX, _maxX;
        public float followSpeed = 1.2f;
        public float yRotation;

        public AudioSource soundEffectPlayer;

        public GameObject leftBounce;
        public GameObject rightBounce;
        public GameObject leftPoint;
        public GameObject rightPoint;
        public GameObject leftPointOut;
        public GameObject rightPointOut;

        public GameObject playerWallLeft;
        public GameObject playerWallRight;

        public Vector3 camLeftPos = Vector3.zero;
        public Vector3 camRightPos = Vector3.zero;
        public Vector3 leftEdgePos = Vector3.zero;
        public Vector3 rightEdgePos = Vector3.zero;
        /// <summary>
        /// _sizeX is the world-space width of the view at the near clip plane, measured along the
        /// bottom viewport edge.
        /// </summary>
        float _sizeX;
        public bool useBounceWall = true;
        public float zOffset = -8;
        public float yOffset = -12.5f;

        public bool useProCamera2D;

        private void Awake()
        {
            // Forces the depth offset to -8 at start, replacing any value set in the inspector.
            zOffset = -8;
            // プレイヤーの進行を止める壁を設置
            if (playerWallLeft != null)
            {
                // Each wall keeps its own y and z; only its x is moved to the matching screen
                // edge.
                moveObjectToEdge(playerWallLeft, true);
            }
            if (playerWallRight != null)
            {
                moveObjectToEdge(playerWallRight, false);
            }
            moveBounceWallToEdge();

            // Seeds the goal y and z from the camera's starting position. FixedUpdate overwrites
            // them every step, either from the target or from the current transform.
            _y = this.transform.position.y;
            _z = this.transform.position.z;
        }

        void FixedUpdate()
        {
            if (target != null)
            {
                // With useProCamera2D set, this script does not move the camera, but it still
                // refreshes the viewport and edge fields below.
                if (!useProCamera2D)
                {
                    if (useWithYAxis)
                    {
                        // Example: target y 15 with yOffset -12.5 gives 2.5, which is then clamped
                        // into [minYPos, maxYPos].
                        _y = target.transform.position.y + yOffset;

                        if (_y < minYPos)
                        {
                            _y = minYPos;
                        }
                        if (_y > maxYPos)
                        {
                            _y = maxYPos;
                        }
                    }
                    else
                    {
                        _y = this.transform.position.y;
                    }

                    if (useWithZAxis)
                    {
                        _z = target.transform.position.z + zOffset;
                        // Equal z limits turn clamping off, so depth follows the target freely
                        // with only the offset applied.
                        if (minZPos == maxZPos)
                        {
                            /* NO CAM CHANGE */
                        }
                        else
                        {
                            if (_z < minZPos)
                            {
                                _z = minZPos;
                            }
                            if (_z > maxZPos)
                            {
                                _z = maxZPos;
                            }
                        }
                    }
                    else
                    {
                        _z = this.transform.position.z;
                    }

                    _x = target.transform.position.x;
                    // Example: leftEdge at x -30, rightEdge at 30 and a view 16 units wide give
                    // limits -22 and 22, so the view never shows past either edge object.
                    _x = Mathf.Clamp(_x, _minX, _maxX);

                    // The interpolation factor is the step time times followSpeed. With a 0.02 s
                    // physics step and followSpeed 1.2, each step covers 2.4% of the remaining
                    // distance, so the camera approaches smoothly and never overshoots.
                    this.transform.position = Vector3.Lerp(new Vector3(this.transform.position.x, this.transform.position.y, this.transform.position.z), new Vector3(_x, _y, _z), Time.deltaTime * followSpeed);
                }

                // Viewport (0,0) and (1,0) at the near clip plane give the bottom-left and
                // bottom-right world points of the main camera.
                camLeftPos = Camera.main.ViewportToWorldPoint(new Vector3(0f, 0f, Camera.main.nearClipPlane));
                camRightPos = Camera.main.ViewportToWorldPoint(new Vector3(1f, 0f, Camera.main.nearClipPlane));

                if (leftEdge != null)
                {
                    leftEdgePos = leftEdge.transform.position;
                }
                if (rightEdge != null)
                {
                    rightEdgePos = rightEdge.transform.position;
                }
            }
        }

        public void resetCamEdge()
        {
            /* Camのビューポート座標(0,0)(下左)から、ワールド座標で、ビューポート幅を求める */
            float camLeftXPos = Camera.main.ViewportToWorldPoint(new Vector3(0f, 0f, Camera.main.nearClipPlane)).x;
            float camRightXPos = Camera.main.ViewportToWorldPoint(new Vector3(1f, 0f, Camera.main.nearClipPlane)).x;

            // The width comes from the current camera position and projection, so call this again
            // after either changes.
            _sizeX = camRightXPos - camLeftXPos;

            if (leftEdge != null)
            {
                // Half the width is added so that the camera centre stops where the left screen
                // border meets leftEdge. If an edge object is missing, its limit keeps its
                // previous value.
                _minX = leftEdge.transform.position.x + (_sizeX / 2);
            }

            if (rightEdge != null)
            {
                _maxX = rightEdge.transform.position.x - (_sizeX / 2);
            }
            setYRotation();
        }

        public void setYRotation()
        {
            setYRotation(yRotation);
        }

        public void setYRotation(float yAngle)
        {
            // Only the yaw changes; the current x and z Euler angles are carried over.
            transform.eulerAngles = new Vector3(transform.eulerAngles.x, yAngle, transform.eulerAngles.z);
        }

        public void moveObjectToEdge(GameObject target, bool toLeft = true)
        {
            float xEdge;
            if (toLeft)
            {
                xEdge = Camera.main.ViewportToWorldPoint(new Vector3(0f, 0f, Camera.main.nearClipPlane)).x; /* 左 */
            }
            else
            {
                xEdge = Camera.main.ViewportToWorldPoint(new Vector3(1f, 0f, Camera.main.nearClipPlane)).x; /* 右 */
            }

            if (target != null)
            {
                // Only x is changed, so a wall keeps its height and depth while lining up with the
                // screen border.
                target.transform.position = new Vector3(xEdge, target.transform.position.y, target.transform.position.z);
            }
        }

        public void moveBounceWallToEdge()
        {
            float xLeftEdge = Camera.main.ViewportToWorldPoint(new Vector3(0f, 0f, Camera.main.nearClipPlane)).x;
            float xRrightEdge = Camera.main.ViewportToWorldPoint(new Vector3(1f, 0f, Camera.main.nearClipPlane)).x;
            // Also refreshes _sizeX, so the width stays current even when resetCamEdge has not
            // run.
            _sizeX = xRrightEdge - xLeftEdge;

            if (leftBounce != null)
            {
                // Each bounce wall is moved 0.2 units inside its screen border.
                leftBounce.transform.position = new Vector3(xLeftEdge + 0.2f, leftBounce.transform.position.y, leftBounce.transform.position.z);
            }

            if (rightBounce != null)
            {
                rightBounce.transform.position = new Vector3(xRrightEdge - 0.2f, rightBounce.transform.position.y, rightBounce.transform.position.z);
            }
        }

        public AudioSource getEnvironmentSource()
        {
            // This needs a direct child named "environment"; without one, Find returns null and
            // the .gameObject access throws.
            GameObject playerGameObject = this.gameObject.transform.Find("environment").gameObject;
            return playerGameObject.GetComponent<AudioSource>();
        }

        public void playClip(AudioClip soundClip, float volumeScale = 1.0f)
        {
            // The player is looked up lazily on first use, from a child named
            // "mainSoundEffectSource".
            if (soundEffectPlayer == null)
            {
                refreshSoundEffectPlayer();
            }

            if (soundEffectPlayer != null)
            {
                // PlayOneShot lets clips overlap on the same source, scaled by volumeScale.
                soundEffectPlayer.PlayOneShot(soundClip, volumeScale);
            }
        }

        public void refreshSoundEffectPlayer()
        {
            this.soundEffectPlayer = this.gameObject.transform.Find("mainSoundEffectSource").gameObject.GetComponent<AudioSource>();
        }


        public Vector3 getRespawnPointLeft()
        {
            // An unassigned marker yields Vector3.zero, which callers cannot tell apart from a
            // marker placed at the origin.
            if(leftPoint != null)
            {
                return leftPoint.transform.position;
            }
            return Vector3.zero;
        }

        public Vector3 getRespawnPointRight()
        {
            if(rightPoint != null)
            {
                return rightPoint.transform.position;
            }
            return Vector3.zero;
        }

        public Vector3 getRespawnPointLeftOut()
        {
            if(leftPointOut != null)
            {
                return leftPointOut.transform.position;
            }
            return Vector3.zero;
        }

        public Vector3 getRespawnPointRightOut()
        {
            if(rightPointOut != null)
            {
                return rightPointOut.transform.position;
            }
            return Vector3.zero;
        }
    }
}

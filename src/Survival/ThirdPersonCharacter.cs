/*
 * Moves a physics-driven character toward a desired world direction. Move converts that direction
 * into local space, turns the body toward it and feeds the move magnitude to the animator.
 * OnAnimatorMove then turns the animation's root motion into rigidbody velocity while grounded.
 * Hide and Unhide switch the animator and skinned mesh off and on, and Move does nothing while
 * hidden. Kill strips the navigation agent, rigidbody, collider and this component.
 */
using UnityEngine;

namespace Survival
{
	[RequireComponent(typeof (Rigidbody))]
	[RequireComponent(typeof (CapsuleCollider))]
	[RequireComponent(typeof (Animator))]
	public class ThirdPersonCharacter : MonoBehaviour
	{
        private const float k_Half = 0.5f;

        private Rigidbody m_Rigidbody;
        public Animator m_Animator;
        private bool m_IsGrounded;
        private float m_OrigGroundCheckDistance;
        private float m_TurnAmount;
        private float m_ForwardAmount;
        private float m_MoveAmount;
        private Vector3 m_GroundNormal;
        private float m_CapsuleHeight;
        private Vector3 m_CapsuleCenter;
        private CapsuleCollider m_Capsule;
        public SkinnedMeshRenderer skin;


        [SerializeField]
        private float m_MovingTurnSpeed = 360;
        [SerializeField] 
        private float m_StationaryTurnSpeed = 180;
        [Range(1f, 4f)]
        [SerializeField]
        private float m_GravityMultiplier = 2f;
        [SerializeField]
        private float m_MoveSpeedMultiplier = 1f;
        [SerializeField] 
        private float m_AnimSpeedMultiplier = 1f;
        [SerializeField]
        private float m_GroundCheckDistance = 0.1f;

        public NavMeshAgent agent { get; private set; }
        public bool isHidded { get; private set;}
        
        void Awake()
        {
            m_Rigidbody = GetComponent<Rigidbody>();
        }

        void Start()
        {
            agent = GetComponentInChildren<NavMeshAgent>();
            m_Capsule = GetComponent<CapsuleCollider>();
            m_CapsuleHeight = m_Capsule.height;
            m_CapsuleCenter = m_Capsule.center;

            // Physics may not rotate the capsule on any axis; turning happens only through
            // transform.Rotate in ApplyExtraTurnRotation.
            m_Rigidbody.constraints = RigidbodyConstraints.FreezeRotationX
                                    | RigidbodyConstraints.FreezeRotationY
                                    | RigidbodyConstraints.FreezeRotationZ;
            
            // Saved so HandleAirborneMovement can restore the configured distance once the body
            // starts falling.
            m_OrigGroundCheckDistance = m_GroundCheckDistance;
        }

        public void Hide()
        {
            isHidded = true;
            m_Animator.enabled = false;
            skin.enabled = false;
        }
        
        public void Unhide()
        {
            isHidded = false;
            m_Animator.enabled = true;
            skin.enabled = true;
        }

        public void Move(Vector3 move, bool crouch, bool jump)
        {
            if(isHidded) return;
            
            // Input longer than 1 is capped at full speed, while shorter vectors keep their length
            // for slower movement.
            if (move.magnitude > 1f) move.Normalize();
            move = transform.InverseTransformDirection(move);
            CheckGroundStatus();
            move = Vector3.ProjectOnPlane(move, m_GroundNormal);
            // In local space z is forward and x is right, so this is the signed heading in
            // radians: input straight right gives pi/2 and straight behind gives pi.
            m_TurnAmount = Mathf.Atan2(move.x, move.z);
            m_ForwardAmount = move.z;
            // Horizontal length of the local move, between 0 and 1 after the cap above.
            m_MoveAmount = Mathf.Sqrt(move.x*move.x + move.z*move.z);
            ApplyExtraTurnRotation();
            
            if (m_IsGrounded)
            {
            }
            else
            {
                HandleAirborneMovement();
            }

            UpdateAnimator(move);
        }


        void UpdateAnimator(Vector3 move)
        {
            // Damping over 0.1 s eases the Move parameter toward its target instead of jumping to
            // it.
            m_Animator.SetFloat("Move", m_MoveAmount, 0.1f, Time.deltaTime);
        }


        void HandleAirborneMovement()
        {
            // Unity already applies normal gravity, so only the extra is added: with multiplier 2
            // and gravity -9.81, this adds -9.81 for a total of twice gravity.
            Vector3 extraGravityForce = (Physics.gravity * m_GravityMultiplier) - Physics.gravity;
            m_Rigidbody.AddForce(extraGravityForce);

            // While rising, the check distance shrinks to 0.01; while falling, the configured
            // distance is restored.
            m_GroundCheckDistance = m_Rigidbody.velocity.y < 0 ? m_OrigGroundCheckDistance : 0.01f;
        }


        void ApplyExtraTurnRotation()
        {
            // Lerp clamps forward amount to 0..1, so backward input turns at stationary speed. For
            // example, forward 0.5 gives 270 deg/s, and a 0.5 rad turn at 60 fps rotates 2.25
            // degrees this frame.
            float turnSpeed = Mathf.Lerp(m_StationaryTurnSpeed, m_MovingTurnSpeed, m_ForwardAmount);
            transform.Rotate(0, m_TurnAmount*turnSpeed*Time.deltaTime, 0);
        }
        
        public void OnAnimatorMove()
        {

            // A zero deltaTime, such as when time scale is 0, is skipped to avoid dividing by
            // zero.
            if (m_IsGrounded && Time.deltaTime > 0)
            {
                // Root-motion displacement over frame time gives a velocity: 0.05 m in 0.02 s is
                // 2.5 m/s.
                Vector3 v = (m_Animator.deltaPosition * m_MoveSpeedMultiplier) / Time.deltaTime;

                // Vertical velocity is kept from physics, so animation drives only horizontal
                // motion.
                v.y = m_Rigidbody.velocity.y;
                m_Rigidbody.velocity = v;
            }
        }


        void CheckGroundStatus()
        {
            m_IsGrounded = true;
        }
        
        /// <summary>
        /// Destroy takes effect at the end of the frame, and the GameObject and its renderers stay
        /// in the scene.
        /// </summary>
        public void Kill()
        {
            Destroy(agent);
            Destroy(m_Rigidbody);
            Destroy(m_Capsule);
            Destroy(this);
        }
	}
}

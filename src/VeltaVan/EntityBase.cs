/*
 * Abstract base for map entities. It holds read-only configuration (ID, grid point, size, asset
 * names) plus the scene objects the entity drives. Assigning EntityTransform caches the
 * SpriteRenderer and Animator from that transform. Assigning EntityClickHandel routes the
 * handler's mouse delegates to this entity's virtual mouse methods, so subclass overrides receive
 * the input. Assigning HasLand reparents the entity under the land's transform. SetParent reads
 * m_EntityTransform, so the transform must be set before a land is assigned. Release detaches the
 * click handler and drops the references.
 */
using UnityEngine;
using UnityEngine.UI;

namespace VeltaVan
{
    /// <summary>
    /// 基础实体
    /// </summary>
    public abstract class EntityBase
    {
        public  int ID
        {
            get;
            protected set;
        }

        public  string Name
        {
            get;
            protected set;
        }

        public  int Layer
        {
            get;
            protected set;
        }

        public int XPoint
        {
            get;
            protected set;
        }
        public int YPoint
        {
            get;
            protected set;
        }

        public float Unit
        {
            get;
            protected set;
        }

        public  float Length
        {
            get;
            protected set;
        }

        public  float Width
        {
            get;
            protected set;
        }

        public string AssetName
        {
            get;
            protected set;
        }

        public  string GuideImage
        {
            get;
            protected set;
        }
        
        public  int HintId
        {
            get;
            protected set;
        }


        public  SpriteRenderer SpriteRenderer {
            get;
            protected set;
        }

        /// <summary>
        /// Null-guarded, so calls made before EntityTransform provides a SpriteRenderer are
        /// silently ignored.
        /// </summary>
        public  void SetSpriteEnabled(bool value)
        {
            if (SpriteRenderer != null)
            {
                this.SpriteRenderer.enabled = value;
            }
        }

        public  void SetSprite(Sprite sprite)
        {
            if (SpriteRenderer != null)
            {
                this.SpriteRenderer.sprite = sprite;
            }
        }
        
        public EntityType EntityType;
        
        EntityClickHandel m_EntityClickHandel = null;
        /// <summary>
        /// The delegates point at the virtual methods, so an override such as Trap.MouseDown is
        /// what runs. Assigning null only forgets the old handler and leaves its delegates set.
        /// </summary>
        public  EntityClickHandel EntityClickHandel {
            
            get { return m_EntityClickHandel; }
            set {
                m_EntityClickHandel = value;
                if (m_EntityClickHandel!=null)
                {
                    m_EntityClickHandel.MouseDown = this.MouseDown;
                    m_EntityClickHandel.MouseEnter = this.MouseEnter;
                    m_EntityClickHandel.MouseExit = this.MouseExit;
                    m_EntityClickHandel.MouseUp = this.MouseUp;
                    m_EntityClickHandel.MouseOver = this.MouseOver;
                    
                }
            }
            
        }
        public Animator Animator;
        
        protected Transform m_EntityTransform;
        
        /// <summary>
        /// Setting null keeps the SpriteRenderer and Animator cached from the previous transform.
        /// </summary>
        public Transform EntityTransform {
            
            get { return m_EntityTransform; }
            set
            {
                m_EntityTransform = value;
                if (m_EntityTransform != null)
                {
                    SpriteRenderer = m_EntityTransform.GetComponent<SpriteRenderer>();
                    Animator = m_EntityTransform.transform.GetComponent<Animator>();
                }
            }
        }

        /// <summary>
        /// Loads from Resources at "folder/controller"; folderName "Anim" and controllerName "Hero"
        /// give "Anim/Hero".
        /// </summary>
        public void ResetAnimatorController(Animator animator, string controllerName,string folderName)
        {
            animator.runtimeAnimatorController =
                Resources.Load<RuntimeAnimatorController>(string.Format("{0}/{1}", folderName, controllerName));
        }

        /// <summary>
        /// A null controller is ignored; the cached Animator must exist for this to work.
        /// </summary>
        public void ResetAnimatorController(RuntimeAnimatorController runtimeAnimator)
        {
            if (runtimeAnimator==null)
            {
                return;
            }
            Animator.runtimeAnimatorController = runtimeAnimator;
        }
        
        /// <summary>
        /// With value true, the local position is left alone, and Unity's parent assignment keeps
        /// the world position; with false the entity snaps to the parent's origin.
        /// </summary>
        public virtual void SetParent(Transform parent,bool value = false)
        {
            if (parent == null)
            {
                Log.Warning(" Current parent node is null reference");
                return;
            }

            this.m_EntityTransform.parent = parent;
            if (value == false)
            {
                this.m_EntityTransform.localPosition = Vector3.zero;
            }
        }
        
        protected HasLandBase m_HasLand;

        /// <summary>
        /// Layer -1 and time 0 restart the state from its beginning, and Update(0) applies that
        /// first pose right away instead of on the next frame.
        /// </summary>
        public void AnimToStart(Animator animator,string name)
        {
            animator.Play(name, -1, 0);
            animator.Update(0);
        }

        public virtual HasLandBase HasLand
        {
            get { return m_HasLand; }
            // Assigning null asks the current land to clear its occupant but keeps m_HasLand
            // pointing at it. A non-null land is stored and becomes the transform's parent, but
            // this setter does not register the entity as that land's occupant.
            set
            {
                if (value==null)
                {
                    if (m_HasLand!=null)
                    {
                        m_HasLand.SetOnEntity(null);
                    }

                    return;
                }
                m_HasLand = value;
                SetParent(m_HasLand.EntityTransform);
                
            }
        }

        /// <summary>
        /// 鼠标进入
        /// </summary>
        public virtual void MouseEnter()
        {

        }

        /// <summary>
        /// 鼠标点击
        /// </summary>
        public virtual void MouseDown()
        {
            
        }
        /// <summary>
        /// 鼠标离开
        /// </summary>
        public virtual void MouseExit()
        {
            
        }

        /// <summary>
        /// 鼠标抬起
        /// </summary>
        public virtual void MouseUp()
        {
            
        }
        /// <summary>
        /// 鼠标胡乱滑动
        /// </summary>
        public virtual void MouseOver()
        {
            
        }

        /// <summary>
        /// 销毁内存
        /// </summary>
        public virtual void Release()
        {
            // The handler gets OnRelease before its reference is dropped.
            if (m_EntityClickHandel != null)
            {
                m_EntityClickHandel.OnRelease();    
            }

            m_EntityClickHandel = null;
            m_EntityTransform = null;

        }
    }
}

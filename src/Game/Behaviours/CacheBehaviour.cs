/*
 * A base MonoBehaviour that caches the Transform, Collider2D and SpriteRenderer lookups for
 * subclasses, with virtual lifecycle hooks. Subclasses that override Awake must call base.Awake,
 * or _transform and _collider2D stay null.
 */
using UnityEngine;

namespace Game.Behaviours
{
    public class CacheBehaviour : MonoBehaviour
    {
        /// <summary>
        /// The getter fetches again while the cache tests false, as a destroyed component does. The
        /// setter ignores its value.
        /// </summary>
        protected SpriteRenderer _spriteRenderer
        {
            get
            {
                if (!_spriteRendererCache)
                {
                    _spriteRendererCache = GetComponent<SpriteRenderer>();
                }
                return _spriteRendererCache;
            }
            set { }
        }

        private SpriteRenderer _spriteRendererCache;

        protected Transform _transform;
        protected Collider2D _collider2D;

        public virtual void Awake()
        {
            _transform = transform;
            _collider2D = GetComponent<Collider2D>();

            // Reading the property here fills the cache early.
            var spriteRenderer = _spriteRenderer;
        }

        public virtual void Start()
        {
        }

        public virtual void OnEnable()
        {
        }

        public virtual void OnDisable()
        {
        }

        public virtual void Update()
        {
        }
    }
}

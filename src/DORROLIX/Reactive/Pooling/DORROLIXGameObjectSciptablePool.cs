/*
 * Asset that lazily builds and holds a GameObject pool configured from inspector fields. The first
 * use of Pool, through Alloc, Spawn, Created or Stored, creates the pool from either the prefab or
 * a Resources path, with the set initial size and expansion step. The inner pool is not
 * serialized, so it is not kept with the asset, and it is disposed when the asset is destroyed.
 */
using DORROLIX.UExtensions;
using UnityEngine;

namespace DORROLIX.Reactive.Pooling
{
	[System.Serializable]
    [CreateAssetMenu(fileName = "Pool_{name}_GO", menuName = "Asset Variable/Pool/GameObject")]
	public class DORROLIXGameObjectSciptablePool : ScriptableObject, IPool<GameObject>
	{
		[SerializeField] protected int m_initSize;
        [SerializeField] protected int m_expandBy;
        [SerializeField] protected string m_poolParentName;
        [SerializeField] protected bool m_dontDestroyOnLoad;
        [SerializeField] protected GameObject m_prefab;
        [SerializeField] protected bool m_getFromResources;
        [SerializeField] protected string m_resourcesPath;

        [System.NonSerialized] private DORROLIXGameObjectPool m_inner;
        
        private DORROLIXGameObjectPool Pool => m_inner ?? (m_inner = Instantiate());
        
        public bool IsInitialized => !(m_inner == null);

        public long Created => Pool.Created;
        public int Stored => Pool.Stored;
		/// <summary>
		/// Reading Pool only for its side effect builds the pool and its initial instances ahead of
		/// the first Spawn.
		/// </summary>
		public void Alloc() => _ = Pool;

        private DORROLIXGameObjectPool Instantiate()
        {
            Transform parent = null;
            if (!string.IsNullOrEmpty(m_poolParentName))
            {
                // Without a parent name, the instances stay at the scene root.
                parent = new GameObject(m_poolParentName).transform;
            }

            var internalPool = m_getFromResources
                ? DORROLIXPool<GameObject>.Instantiate<DORROLIXGameObjectPool>(m_resourcesPath)
                : DORROLIXPool<GameObject>.Instantiate<DORROLIXGameObjectPool>(m_prefab);

            m_inner = internalPool.UnderTransform(parent)
                                  .WithInitSize(m_initSize)
                                  .ExpandBy(m_expandBy)
                                  .Create();

            if (m_dontDestroyOnLoad)
            {
                // Keeps a scene object pointing to this asset, reusing the pool parent when there
                // is one.
                var target = parent != null ? parent : new GameObject("Pool Referencer").transform;
                target.gameObject.ForceComponent<DORROLIXPoolMemoryAnchor>()
                      .Construct(this);
            }

            return m_inner;
        }

		public GameObject Spawn()
        {
            return Pool.Spawn();
        }

        private void OnDestroy()
        {
            m_inner?.Dispose();
        }
	}
}

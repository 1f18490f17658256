/*
 * Fluent builder for pools of Unity Object prefabs: each setter returns the builder for chaining,
 * and Create returns the configured DORROLIXPool subtype.
 */
using UnityEngine;

namespace DORROLIX.Reactive.Pooling
{
	public interface IMonoPoolSetter<TPrefab, out TPool>
		where TPrefab : Object
		where TPool : DORROLIXPool<TPrefab>
	{
		IMonoPoolSetter<TPrefab, TPool> WithInitSize(int a_size);

		IMonoPoolSetter<TPrefab, TPool> UnderTransform(Transform a_transform);

		IMonoPoolSetter<TPrefab, TPool> UnderNewTransform(string a_name);

		IMonoPoolSetter<TPrefab, TPool> ExpandBy(int a_size);

		TPool Create();
	}
}

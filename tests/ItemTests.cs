using DORROLIX.Reactive;
using DORROLIX.Reactive.Pooling;
using UnityEngine;
using Xunit;

public class ItemTests
{
    private static ThrowItem Prefab(DORROLIXReactiveFloat a_speed)
    {
        var l_holder = new GameObject("Prefabs");
        l_holder.SetActive(false);
        var l_object = new GameObject("Item");
        l_object.transform.SetParent(l_holder.transform);
        var l_deflect = new DORROLIXFloatReference();
        Scene.Set(l_deflect, "m_default", 10.0f);
        return Scene.Add<ThrowItem>(l_object, "m_moveSpeed", a_speed, "m_deflectMoveSpeed", l_deflect);
    }

    [Fact]
    public void PooledItemFallsBySpeedThenFliesOffOnceDeflected()
    {
        Scene.New();
        var l_speed = Scene.Asset<DORROLIXReactiveFloat>();
        l_speed.Value = 5.0f;
        ThrowitemPool l_pool = DORROLIXPool<ThrowItem>.Instantiate<ThrowitemPool>(Prefab(l_speed)).WithInitSize(2).Create();

        ThrowItem l_item = l_pool.Spawn(new Vector3(1.0f, 4.0f, 0.0f));
        Scene.Frames(2, 0.1f);

        Assert.True(l_item.gameObject.activeInHierarchy);
        Assert.Equal(1.0f, l_item.transform.position.x, 3);
        Assert.Equal(3.0f, l_item.transform.position.y, 3);

        l_item.Deflect(new Vector3(1.0f, 0.0f, 0.0f));
        Scene.Frames(1, 0.1f);
        Assert.Equal(2.0f, l_item.transform.position.x, 3);
        Assert.Equal(3.0f, l_item.transform.position.y, 3);
    }
}

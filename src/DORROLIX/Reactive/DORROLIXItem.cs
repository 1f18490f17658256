/*
 * Component that registers the object's own DORROLIXItem component in an item collection asset.
 */
namespace DORROLIX.Reactive
{
    public class DORROLIXItem : DORROLIXItemBase<DORROLIXItem, DORROLIXItemCollection>
    {

    }
}

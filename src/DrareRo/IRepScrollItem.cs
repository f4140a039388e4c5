/*
 * Interface whose implementers receive an IRepScrollItemData through FillData.
 */
using UnityEngine;

namespace DrareRo
{
    public interface IRepScrollItem
    {
        void FillData(IRepScrollItemData data);
    }
}

/*
 * Contract for adding a tree node, with extra untyped data, to a discount-group dictionary and for
 * removing it; adding returns a bool.
 */
using System;
using  KsztaltowanieCeny.Logic.Abstract;

namespace KsztaltowanieCeny.Logic.Abstract.DictionaryDiscoutGroup
{
    public interface IDictionaryDiscoutGroupManager
    {
        bool AddNewDiscoutPositionToDictionary(ITreeNode node,Object additionalData);

        void RemoveDiscoutGroupPosition(ITreeNode node);
    }
}

/*
 * Turns a selected tree node into what the dictionary layer needs: the kind of position, and a
 * tuple with the ids of every level from discount group down to price interval. It passes these to
 * ZwrotnicaService, either to add a child position or to remove the node. Levels that do not apply
 * stay 0 in the tuple, and ZwrotnicaService reads those zeros to decide which kind of removal to
 * make.
 */
using KsztaltowanieCeny.Logic.Abstract;
using KsztaltowanieCeny.Logic.Abstract.DictionaryDiscoutGroup;
using KsztaltowanieCeny.Logic.Models;
using KsztaltowanieCeny.Logic.Zwrotnica;
using SelroTro.Ogolne.Dto.KsztaltowanieCeny;
using SelroTro.Ogolne.Slowniki.Models;
using SelroTro.Zwrotnica;
using System;

namespace KsztaltowanieCeny.Logic.Service
{
    public class DictionaryDiscoutGroupManager : IDictionaryDiscoutGroupManager
    {
        private readonly ZwrotnicaService _source;
        public DictionaryDiscoutGroupManager()
        {
            _source = new ZwrotnicaService();
        }

        /// <summary>
        /// The node's own type is sent as the position type, together with the node's full path,
        /// and additionalData passes through untouched. Returns false when ZwrotnicaService catches
        /// an error while saving.
        /// </summary>
        public bool AddNewDiscoutPositionToDictionary(ITreeNode node, object additionalData)
        {
            var pos = GeneratePositionBasedOnNode(node);
            var fullPosition = GetFullPosition(node);

            return _source.AddNewDiscoutPositionToDictionary(additionalData, pos, fullPosition); 
        }

        public void RemoveDiscoutGroupPosition(ITreeNode node)
        {
            var fullPosition = GetFullPosition(node);
            _source.RemoveDiscoutGroupPosition(fullPosition);
        }

        /// <summary>
        /// Anything that is not a DiscountGroup, SubGroup or Rotation, null included, is classed as
        /// PriceIntervals.
        /// </summary>
        private DictionaryPositionType GeneratePositionBasedOnNode(ITreeNode node)
        {
            DictionaryPositionType typeOf;

            if (node is DiscountGroup)
                typeOf = DictionaryPositionType.DiscountGroup;
            else if (node is SubGroup)
                typeOf = DictionaryPositionType.SubGroup;
            else if (node is Rotation)
                typeOf = DictionaryPositionType.Rotation;
            else
                typeOf = DictionaryPositionType.PriceIntervals;

            return typeOf; 
        }

        /// <summary>
        /// Funkcja ma zwrocic krotke, do ktorej kazda liczba odpowiada identyfikatorowi danej grupy, w takiej kolejnosci 
        /// * DiscoutGroupID
        /// * SubGroupID
        /// * RotationId
        /// * PriceIntervals
        /// </summary>
        /// <param name="node"></param>
        /// <returns></returns>
        private Tuple<int,int,int,int> GetFullPosition(ITreeNode node)
        {
            // Walks up Parent links at most three steps from the node. In the SubGroup and
            // Rotation branches, a missing parent or grandparent throws NullReferenceException,
            // and a Rotation whose parent is not a DiscountGroup is taken to sit under a SubGroup.
            // Example: price interval 7 under rotation 5 under subgroup 3 under discount group 1
            // gives (1, 3, 5, 7), and rotation 5 directly under discount group 1 gives (1, 0, 5,
            // 0).
            int discoutGroupID = 0;
            int subGroupID = 0;
            int rotationId = 0;
            int priceIntervals = 0;

            if(node is DiscountGroup)
            {
                discoutGroupID = node.ID;
            }
            else if(node is SubGroup)
            {
                discoutGroupID = node.Parent.ID;
                subGroupID = node.ID;
            }else if(node is Rotation)
            {
                if (node.Parent is DiscountGroup)
                {
                    discoutGroupID = node.Parent.ID;
                }
                else
                {
                    subGroupID = node.Parent.ID;
                    discoutGroupID = node.Parent.Parent.ID;
                }

                rotationId = node.ID;
            }
            else
            {
                if(node.Parent is DiscountGroup)
                {
                    discoutGroupID = node.Parent.ID;

                }else if (node.Parent is SubGroup)
                {
                    discoutGroupID = node.Parent.Parent.ID;
                    subGroupID = node.Parent.ID;
                }  else if(node.Parent is Rotation)
                {
                    var rotation = node.Parent;

                    if (rotation.Parent is DiscountGroup)
                    {
                        discoutGroupID = rotation.Parent.ID;
                    }
                    else if (rotation.Parent is SubGroup)
                    {
                        discoutGroupID  = rotation.Parent.Parent.ID;
                        subGroupID = rotation.Parent.ID;
                    }

                    rotationId = rotation.ID;
                }
                // Set for every non-group node whatever its parent. If the parent matched none of
                // the three group types, this is the only non-zero item.
                priceIntervals = node.ID;
            }

            return new Tuple<int, int, int, int>(discoutGroupID, subGroupID, rotationId, priceIntervals);
        }
    }
}

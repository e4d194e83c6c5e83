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
        /// The node's runtime type fixes the dictionary level; its ancestors give the full
        /// position.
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

        private DictionaryPositionType GeneratePositionBasedOnNode(ITreeNode node)
        {
            DictionaryPositionType typeOf;

            // Any node that is not a DiscountGroup, SubGroup or Rotation is treated as a price
            // interval.
            if (node as DiscountGroup != null)
                typeOf = DictionaryPositionType.DiscountGroup;
            else if (node as SubGroup != null)
                typeOf = DictionaryPositionType.SubGroup;
            else if (node as Rotation != null)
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
            int discoutGroupID = 0;
            int subGroupID = 0;
            int rotationId = 0;
            int priceIntervals = 0;

            if(node as DiscountGroup != null)
            {
                var tmp = (node as DiscountGroup);
                discoutGroupID = tmp.ID;
            }
            else if(node as SubGroup != null)
            {
                var tmp = (node as SubGroup);                
                // Assumes a subgroup's Parent is always its discount group.
                discoutGroupID = tmp.Parent.ID;
                subGroupID = tmp.ID;
            }else if(node as Rotation != null)
            {
                var tmp = (node as Rotation);

                // A rotation can hang directly under a discount group or under a subgroup; in the
                // second case the discount group is the grandparent.
                if (tmp.Parent as DiscountGroup != null)
                {
                    discoutGroupID = (tmp.Parent as DiscountGroup).ID;
                }
                else
                {
                    subGroupID = tmp.Parent.ID;
                    discoutGroupID = tmp.Parent.Parent.ID;
                }

                rotationId = tmp.ID;
            }
            else
            {
                // A price interval can sit under a discount group, a subgroup or a rotation. If
                // the parent is none of these, only the interval id is filled and the other ids
                // stay 0.
                if(node.Parent as DiscountGroup != null)
                {
                    discoutGroupID = (node.Parent as DiscountGroup).ID;

                }else if (node.Parent as SubGroup != null)
                {
                    var tmp = (node.Parent as SubGroup);
                    discoutGroupID = tmp.Parent.ID;
                    subGroupID = tmp.ID;
                }  else if(node.Parent as Rotation != null)
                {
                    var tmp = (node.Parent as Rotation);

                    if ((tmp.Parent as DiscountGroup) != null)
                    {
                        discoutGroupID = (tmp.Parent as DiscountGroup).ID;
                    }
                    else if ((tmp.Parent as SubGroup) != null)
                    {
                        discoutGroupID  = (tmp.Parent as SubGroup).Parent.ID;
                        subGroupID = (tmp.Parent as SubGroup).ID;
                    }

                    rotationId = tmp.ID;
                }
                priceIntervals = node.ID;
            }

            return new Tuple<int, int, int, int>(discoutGroupID, subGroupID, rotationId, priceIntervals);
        }
    }
}

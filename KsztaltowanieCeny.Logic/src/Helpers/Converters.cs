/*
 * Static conversions for the price-shaping logic. Raw branch arrays become UniversalGroup lists
 * through a dispatch on BranchType, and some DTO arrays go through AutoMapper's static Mapper,
 * which needs its mappings configured beforehand. Other members serialize to and from JSON with
 * Newtonsoft.Json, build history records, and set a Rotation's parent from grouped tree branches.
 */
using AutoMapper;
using KsztaltowanieCeny.Logic.Abstract;
using KsztaltowanieCeny.Logic.Models;
using KsztaltowanieCeny.Logic.Models.Enums;
using KsztaltowanieCeny.Logic.Models.History;
using KsztaltowanieCeny.Repository.Services;
using SelroTro.Ogolne.Dto.KsztaltowanieCeny;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization.Formatters;
using System.Text.RegularExpressions;

namespace KsztaltowanieCeny.Logic.Helpers
{
    public static class Converters
    {
        /// <summary>
        /// Each run of characters outside ASCII letters and digits becomes a single underscore. For
        /// example, "a  b-c" becomes "a_b_c".
        /// </summary>
        public static string ReplaceAllSpecialCharacters(string text)
        {
            return Regex.Replace(text, "[^0-9a-zA-Z]+", "_");
        }

        /// <summary>
        /// The SubGroup check runs second, so if the ID is in both lists, SubGroup wins. If the ID
        /// is in neither list, Parent is left unchanged. The new parent carries only its ID.
        /// </summary>
        public static void AddItemParent(Rotation rot, GroupedTreeBranches treeBranches)
        {
            if (treeBranches.DiscountGroup.Any(a => a.ID == rot.GroupID))
            {
                rot.Parent = new DiscountGroup()
                {
                    ID = rot.GroupID
                };
            }

            if (treeBranches.SubGroup.Any(a => a.ID == rot.GroupID))
            {
                rot.Parent = new SubGroup()
                {
                    ID = rot.GroupID
                };
            }
        }

        public static IList<UniversalGroup> ConvertToUniversalGroup(DiscountGroup[] dg)
        {
            return Mapper.Map<DiscountGroup[], IList<UniversalGroup>>(dg);
        }

        public static IList<UniversalGroup> ConvertToUniversalGroup(SubGroup[] sg)
        {
            return Mapper.Map<SubGroup[], IList<UniversalGroup>>(sg);
        }

        /// <summary>
        /// Null or empty input gives an empty list, and an unknown branch type throws
        /// ArgumentException. The elements must match the branch type, because each generator casts
        /// them to it.
        /// </summary>
        public static List<UniversalGroup> ConvertToUniversalGroup(object[] raw, BranchType branchType)
        {
            if (raw == null || raw.Length == 0)
            {
                return new List<UniversalGroup>();
            }

            switch (branchType)
            {
                case BranchType.Rotation:
                    return GenerateBasedOnRotation(raw);

                case BranchType.DiscountGroup:
                    return GenerateBasedOnDiscountGroup(raw);

                case BranchType.SubGroup:
                    return GenerateBasedOnSubGroup(raw);

                case BranchType.PriceIntervals:
                    return GenerateBasedOnPriceIntervals(raw);

                default:
                    throw new ArgumentException("Nie rozpoznano gałęzi");
            }
        }

        /// <summary>
        /// The raw array must be a PriceIntervals[]. Items are emitted sorted by PriceFrom and
        /// named "from do to", for example "10 do 20". CollectionModification relies on this sort
        /// order when it filters overlaps.
        /// </summary>
        private static List<UniversalGroup> GenerateBasedOnPriceIntervals(object[] raw)
        {
            var collection = new List<UniversalGroup>();
            var orderedByPriceFrom = (raw as PriceIntervals[]).OrderBy(o => o.PriceFrom);
            foreach (var item in orderedByPriceFrom)
            {
                collection.Add(new UniversalGroup()
                {
                    ID = item.ID,
                    BranchType = BranchType.PriceIntervals,
                    Name = item.PriceFrom.ToString() + " do " + item.PriceTO.ToString(),
                    DefaultValue = item.DefaultValue,
                    PriceFrom = item.PriceFrom,
                    PriceTo = item.PriceTO
                });
            }

            return collection;
        }

        private static List<UniversalGroup> GenerateBasedOnSubGroup(object[] raw)
        {
            var collection = new List<UniversalGroup>();

            // The foreach casts each element to SubGroup and throws InvalidCastException on any
            // other type. The DiscountGroup and Rotation generators below cast the same way.
            foreach (SubGroup item in raw)
            {
                collection.Add(new UniversalGroup()
                {
                    ID = item.ID,
                    BranchType = BranchType.SubGroup,
                    Name = item.Name,
                    DefaultValue = item.DefaultValue
                });
            }

            return collection;
        }

        private static List<UniversalGroup> GenerateBasedOnDiscountGroup(object[] raw)
        {
            var collection = new List<UniversalGroup>();

            foreach (DiscountGroup item in raw)
            {
                collection.Add(new UniversalGroup()
                {
                    ID = item.ID,
                    BranchType = BranchType.DiscountGroup,
                    Name = item.Name,
                    DefaultValue = item.DefaultValue
                });
            }

            return collection;
        }

        private static List<UniversalGroup> GenerateBasedOnRotation(object[] raw)
        {
            var collection = new List<UniversalGroup>();

            foreach (Rotation item in raw)
            {
                collection.Add(new UniversalGroup()
                {
                    ID = item.ID,
                    BranchType = BranchType.Rotation,
                    Name = item.Name,
                    DefaultValue = item.DefaultValue
                });
            }

            return collection;
        }

        /// <summary>
        /// A null or empty list gives an empty string. A serialization failure is logged through
        /// SaveException and also gives an empty string instead of throwing. Reference loops are
        /// skipped rather than causing an error.
        /// </summary>
        public static string SerializeToJson<T>(List<T> raw)
        {
            try
            {
                if (raw == null || !raw.Any())
                {
                    return string.Empty;
                }

                return JsonConvert.SerializeObject(raw, new JsonSerializerSettings
                {
                    ReferenceLoopHandling = ReferenceLoopHandling.Ignore
                });
            }
            catch (Exception e)
            {
                var saveException = new SaveException();
                saveException.SaveExceptionInDB("SerializeToJson", "Funkcja serializujaca liste do json", e);

                return string.Empty;
            }
        }

        /// <summary>
        /// Type names are embedded for objects, with simple assembly names. This matches
        /// DeserializeFromJson, which reads them back to restore concrete types. Unlike the list
        /// overload, exceptions here are not caught.
        /// </summary>
        public static string SerializeToJson<T>(T raw)
        {
            if (raw == null)
            {
                return string.Empty;
            }

            return JsonConvert.SerializeObject(raw, new JsonSerializerSettings
            {
                ReferenceLoopHandling = ReferenceLoopHandling.Ignore,
                TypeNameHandling = TypeNameHandling.Objects,
                TypeNameAssemblyFormat = FormatterAssemblyStyle.Simple
            });
        }

        /// <summary>
        /// A null or empty string gives default(T), for example null for reference types.
        /// </summary>
        public static T DeserializeFromJson<T>(string s)
        {
            if (String.IsNullOrEmpty(s))
            {
                return default(T);
            }

            return JsonConvert.DeserializeObject<T>(s, new JsonSerializerSettings()
            {
                TypeNameHandling = TypeNameHandling.Objects,
            });
        }

        /// <summary>
        /// Makes one history entry per item, all with the same user ID. Each entry is stamped with
        /// the local time at the moment it is built.
        /// </summary>
        public static HistoryBase[] ConvertoToHistoryBase(List<PriceGeneratorDictionary> source, int userID)
        {
            var result = new List<HistoryBase>();

            source.ForEach(f => result.Add(new HistoryBase()
            {
                Index = f.Index,
                Prefix = f.Prefix,
                UserId = userID,
                NewValue = f.NewDetal,
                OldValue = f.OldDetal,
                DateTime = System.DateTime.Now
            }));

            return result.ToArray();
        }

        public static IList<ArticleDTO> ConvertToArticle(PriceDTO[] source)
        {
            return Mapper.Map<PriceDTO[], IList<ArticleDTO>>(source);
        }

        /// <summary>
        /// Walks up the Parent chain to the first node whose exact type equals type and returns its
        /// ID. It returns 0 when no ancestor matches.
        /// </summary>
        private static int GetBranchIdBasedOnType(ITreeNode treeNode, Type type)
        {
            int result = 0;

            if (treeNode.GetType() == type)
            {
                result = treeNode.ID;
            }
            else
            {
                if (treeNode.Parent != null)
                {
                    result = GetBranchIdBasedOnType(treeNode.Parent, type);
                }
            }

            return result;
        }
    }
}

/*
 * Sets up every AutoMapper map in the static constructor, so the maps exist once the class is
 * first touched, and the Configure method's empty body serves only as that first touch. The maps
 * link three layers. Repository models map to the shared library DTOs. The logic tree models map
 * to the repository models. Logic models map to and from the DTOs. Where a tree node has a Parent
 * reference, mapping into the node leaves it unset, so whoever builds the tree has to attach each
 * node to its parent.
 */
using AutoMapper;
using KsztaltowanieCeny.Logic.Models;
using SelroTro.MotoCls.Models.KsztaltowanieCeny;
using SelroTro.Ogolne.Dto.KsztaltowanieCeny;
using Repo = KsztaltowanieCeny.Repository.Models;

namespace KsztaltowanieCeny.Logic
{
    /// <summary>
    /// The maps of AutoMapper's static Mapper, set once for the whole program.
    /// </summary>
    public static class Mappings
    {
        /// <summary>
        /// The runtime runs a static constructor once, before the first access to any static
        /// member. That gives a single Mapper.Initialize call whichever caller comes first.
        /// </summary>
        static Mappings()
        {
            Mapper.Initialize(cfg =>
            {
                // Repository and the data sources
                cfg.CreateMap<Repo.ArticleGroup, GrupaArtykulDTO>().ReverseMap();
                // ReverseMap adds the opposite direction for members that share a name on both
                // sides.
                cfg.CreateMap<Repo.Rotation, RotacjaDTO>().ReverseMap();
                cfg.CreateMap<Repo.SubGroup, PodgrupaRabatowaDTO>().ReverseMap();
                cfg.CreateMap<Repo.History.HistoryBase, HistoriaDTO>().ReverseMap();
                cfg.CreateMap<Repo.History.HistoryFilters, KsztaltowanieCenyHistoryFilters>();
                cfg.CreateMap<SelroTro.MotoCls.Models.KsztaltowanieCeny.HistorySimple, Repo.History.HistorySimple>();

                // Logic and Repository; the tree's Parent references are not mapped
                cfg.CreateMap<ArticleGroup, Repo.ArticleGroup>().ReverseMap().ForMember(d => d.Parent, o => o.Ignore());
                cfg.CreateMap<SubGroup, Repo.SubGroup>().ReverseMap().ForMember(d => d.Parent, o => o.Ignore());
                // The logic model keeps the group id in GroupID, while the repository stores it in
                // Parent as a number. RotationService compares that number with a discount group
                // id.
                cfg.CreateMap<Rotation, Repo.Rotation>().ForMember(d => d.Parent, o => o.MapFrom(s => s.GroupID));
                // GroupID is filled back from the repository's numeric Parent, and the logic tree
                // reference Parent is left for the tree builder to set.
                cfg.CreateMap<Repo.Rotation, Rotation>().ForMember(d => d.GroupID, o => o.MapFrom(s => s.Parent)).ForMember(d => d.Parent, o => o.Ignore());
                cfg.CreateMap<PriceIntervals, Repo.PriceIntervals>();
                // The display name is built from the bounds, so PriceFrom 10 and PriceTO 50 give
                // "10 do 50".
                cfg.CreateMap<Repo.PriceIntervals, PriceIntervals>().ForMember(d => d.Name, o => o.MapFrom(s => s.PriceFrom + " do " + s.PriceTO)).ForMember(d => d.Parent, o => o.Ignore());
                cfg.CreateMap<Models.History.HistoryBase, Repo.History.HistoryBase>().ReverseMap();
                cfg.CreateMap<Models.History.HistoryFilters, Repo.History.HistoryFilters>();
                cfg.CreateMap<Repo.History.HistorySimple, Models.History.HistorySimple>();

                // The data transfer objects and Logic
                cfg.CreateMap<DiscountGroup, DiscountGroupDTO>().ReverseMap().ForMember(d => d.Parent, o => o.Ignore());
                cfg.CreateMap<DiscountGroup, UniversalGroup>();
                cfg.CreateMap<SubGroup, UniversalGroup>();
                // The prefix and index are joined with no separator, so "AB" and "123" give
                // "AB123". The purchase price is taken from BasePrice.
                cfg.CreateMap<PriceDTO, ArticleDTO>().ForMember(d => d.Prefix_Index, o => o.MapFrom(s => s.Prefix + s.Index)).ForMember(d => d.PurchasePrice, o => o.MapFrom(s => s.BasePrice));
                // An article becomes a tree leaf named by its joined prefix and index.
                cfg.CreateMap<ArticleDTO, ArticleGroup>().ForMember(d => d.ArticleID, o => o.MapFrom(s => s.Id)).ForMember(d => d.Name, o => o.MapFrom(s => s.Prefix_Index)).ForMember(d => d.Parent, o => o.Ignore());
                cfg.CreateMap<PobieraczkaKsztaltowanieCenyBase, PriceGeneratorDictionary>()
                    .ForMember(d => d.ArtID, o => o.MapFrom(s => s.ArticleId))
                    .ForMember(d => d.Prefix, o => o.MapFrom(s => s.Prefiks))
                    .ForMember(d => d.Index, o => o.MapFrom(s => s.Indeks))
                    .ForMember(d => d.OldDetal, o => o.MapFrom(s => s.SalesPrice));
            });
        }

        /// <summary>
        /// Makes sure the maps are set; the program's start calls it first.
        /// </summary>
        public static void Configure()
        {
        }
    }
}

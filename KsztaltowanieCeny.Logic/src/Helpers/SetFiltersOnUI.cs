/*
 * Builds a filtered copy of the discount tree for a search text: it fetches all branches, finds
 * discount groups, subgroups and rotations whose names contain the text ignoring case, then widens
 * the match upward to owning groups and downward to their children. The fetch and the three
 * searches run as tasks, but each is joined by blocking on Result, and the rotation and subgroup
 * passes run in parallel over shared lists. The fetched object's three lists are replaced with the
 * filtered ones and returned.
 */
using KsztaltowanieCeny.Logic.Abstract;
using KsztaltowanieCeny.Logic.Models;
using SelroTro.Ogolne.Dto.KsztaltowanieCeny;
using SelroTro.MotoCls.Models.KsztaltowanieCeny;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace KsztaltowanieCeny.Logic.Helpers
{
    public class SetFiltersOnUI
    {
        private IBranchHandler _branchService;
        private readonly Utility _utils;
        object _blockSubgroup = new object();
        object _blockRotation = new object();


        public SetFiltersOnUI(IBranchHandler branchService)
        {
            _branchService = branchService;
            _utils = new Utility();
        }

        /// <summary>
        /// A null lookingFor fails inside the search tasks and surfaces as an AggregateException
        /// when Result is read.
        /// </summary>
        public GroupedTreeBranches SetFilters(string lookingFor, TreeNode treeNode)
        {
            treeNode = null;


            Task<GroupedTreeBranches> rawList = GetBranches();
            _utils.GenerateParentObjects(rawList.Result);


            // The three searches start together and are only joined where their Result is first
            // read.
            Task<List<DiscountGroup>> dg = FindPosition<DiscountGroup>(rawList.Result.DiscountGroup, w => w.Name.ToUpper().Contains(lookingFor.ToUpper()));
            Task<List<SubGroup>> sg = FindPosition<SubGroup>(rawList.Result.SubGroup, w => w.Name.ToUpper().Contains(lookingFor.ToUpper()));
            Task<List<Rotation>> rot = FindPosition<Rotation>(rawList.Result.Rotation, w => w.Name.ToUpper().Contains(lookingFor.ToUpper()));

            // These loops run in parallel and add to shared lists, so every check-then-add stays
            // inside a lock to avoid duplicates and races.
            // A rotation pulls in its owning discount group or subgroup, chosen by the runtime
            // type of its parent.
            rot.Result.AsParallel().ForAll(item =>
            {
                if (item.Parent != null && item.Parent.GetType() == typeof(DiscountGroup))
                {
                    var addDg = rawList.Result.DiscountGroup.FirstOrDefault(w => w.ID == item.GroupID);
                    if (addDg != null)
                    {
                        lock (_blockRotation)
                        {
                            if (!dg.Result.Any(a => a.ID == addDg.ID))
                            {
                                dg.Result.Add(addDg);
                            }
                        }
                    }
                }
                else if (item.Parent != null && item.Parent.GetType() == typeof(SubGroup))
                {
                    var addSg = rawList.Result.SubGroup.FirstOrDefault(w => w.ID == item.GroupID);
                    if (addSg != null)
                    {
                        lock(_blockSubgroup)
                        {        
                            if (!sg.Result.Any(a => a.ID == addSg.ID))
                            {
                                sg.Result.Add(addSg);
                            }
                        }
                    }
                }
            });

            // A subgroup pulls in its discount group, after the rotation step added its subgroups.
            sg.Result.AsParallel().ForAll(subGroup =>
            {
                var addDg = rawList.Result.DiscountGroup.FirstOrDefault(w => w.ID == subGroup.SubGroupParent);
                if (addDg != null)
                {
                    lock(_blockSubgroup)
                    {
                        if (!dg.Result.Any(a => a.ID == addDg.ID))
                        {
                            dg.Result.Add(addDg);
                        }
                    }
                }
            });

            // Downward pass: adds every subgroup under a matched discount group, then rotations
            // under matched discount groups, then rotations under matched subgroups; this order
            // lets rotations of subgroups added here be included too. Example: a match on rotation
            // R under subgroup S adds S, S's discount group D, all of D's subgroups and all their
            // rotations.
            sg.Result.AddRange(rawList.Result.SubGroup.Where(w => dg.Result.Any(a => a.ID == w.Parent.ID && !sg.Result.Any(aa => aa.ID == w.ID))));
            rot.Result.AddRange(rawList.Result.Rotation.Where(w => w.Parent != null && dg.Result.Any(a => a.ID == w.Parent.ID) && !rot.Result.Any(aa => aa.ID == w.ID)));
            rot.Result.AddRange(rawList.Result.Rotation.Where(w => w.Parent != null && sg.Result.Any(a => a != null && a.ID == w.Parent.ID) && !rot.Result.Any(aa => aa.ID == w.ID)));
            



            // The fetched object is reused as the result, so its full lists are replaced by the
            // filtered ones.
            rawList.Result.DiscountGroup = dg.Result;
            rawList.Result.SubGroup = sg.Result;
            rawList.Result.Rotation = rot.Result;

            return rawList.Result;
        }

        private Task<GroupedTreeBranches> GetBranches()
        {
            return Task.Factory.StartNew(() => _branchService.GetBranches());
        }

        /// <summary>
        /// Wraps a filter in a task so each search runs on the thread pool; the ToList copy is the
        /// list later passes add to.
        /// </summary>
        private Task<List<T>> FindPosition<T>(IEnumerable<T> rawList, Func<T, bool> linq)
        {
            return Task.Factory.StartNew(() => rawList.Where(linq).ToList());
        }
    }
}

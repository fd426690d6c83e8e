/*
 * Carries one WBS task with edit and lifecycle flags, and defines the value equality used when
 * comparing task sets. Equals and ExceptBLHBEquals both route through EqualsHelper. EqualsHelper
 * compares the task name lists position by position, then a fixed set of scalar fields, optionally
 * skipping BLHB.
 */
using MELVATIA.Model.SELLEMEX;
using System;
using System.ComponentModel.DataAnnotations;
using System.Linq;

namespace MELVATIA.Infrastructure.Dtos.SELLEMEX
{
    public class WBSTaskDto : WBSTaskBase
    {
        public bool HasChildren { get; set; }
        public bool IsEdited { get; set; }
        public int? EditingWSBParentTaskId { get; set; }

        public bool IsDeleted { get; set; }
        public DateTime? ImplementationDate { get; set; }
        public DateTime? InactivationDate { get; set; }


        [Display(Name = "Change Count")]
        public int WBSChangeCount { get; set; }
        [Display(Name = "Change Order Count")]
        public int ChangeOrderCount { get; set; }
        #region equals
        public override bool Equals(object obj)
        {
            return EqualsHelper(obj);

        }

        public bool ExceptBLHBEquals(object obj)
        {
            return EqualsHelper(obj, false);
        }
        public bool EqualsHelper(object obj, bool includeBLHB = true)
        {
            if (obj == null)
            {
                return false;
            }
            WBSTaskDto other = obj as WBSTaskDto;
            if (other != null)
            {

                // Counts are compared through null propagation: null lists on both sides pass,
                // while null on one side and an empty list on the other fails, since null differs
                // from 0.
                if (this.NamesData?.TaskNames?.Count != other.NamesData?.TaskNames?.Count)
                {
                    return false;
                }

                if (this.NamesData?.TaskNames != null && other.NamesData?.TaskNames != null)
                {
                    // Names must match in the same order, so ["A","B"] against ["B","A"] is
                    // unequal.
                    for (int index = 0; index < this.NamesData.TaskNames.Count; index++)
                    {
                        if (this.NamesData.TaskNames[index].Value != other.NamesData?.TaskNames[index].Value)
                        {
                            return false;
                        }
                    }

                }

                // ExceptBLHBEquals passes false, so a changed BLHB alone does not make tasks
                // differ; InitialBLHB is still compared below.
                if (this.BLHB != other.BLHB && includeBLHB)
                {
                    return false;
                }



                if (InitialBLHB == other.InitialBLHB
                   && CostCodeLookupId == other.CostCodeLookupId
                   && WBSTaskNumber == other.WBSTaskNumber
                   && WBSId == other.WBSId
                   && WBSParentTaskId == other.WBSParentTaskId
                   && IsDeleted == other.IsDeleted
                   && IsBucket == other.IsBucket)
                {
                    return true;
                }


                return false;
            }
            return false;
        }
        #endregion
    }

}

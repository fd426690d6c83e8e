/*
 * Adds creator and updater names to the shared audit fields and exposes both timestamps as local
 * calendar dates. Each date is cached along with the timestamp it came from and is recomputed when
 * that timestamp changes, so SetCreated or SetUpdated may replace a timestamp at any time.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Text.Json.Serialization;

using MELVATIA.Common.OwnedTypes;

using FluentValidation;

namespace MELVATIA.Infrastructure.Dtos
{
    public class AuditFieldsDto : AuditFieldsBase
    {
        [Display(Name = "Created By")]
        public string CreatedByName { get; set; }

        /// <summary>
        /// createdDate holds the last result, and createdDateSource records the CreatedDateTime it
        /// was computed from.
        /// </summary>
        private DateOnly? createdDate;
        private DateTime createdDateSource;
        [Display(Name = "Created Date")]
        [JsonIgnore]
        public DateOnly CreatedDate
        {
            get
            {
                if (!createdDate.HasValue || createdDateSource != CreatedDateTime)
                {
                    createdDateSource = CreatedDateTime;
                    // ToLocalTime shifts the value into the machine's zone before the date is
                    // taken, so a time near midnight UTC can land on a different local day. An
                    // Unspecified kind is treated as UTC.
                    createdDate = DateOnly.FromDateTime(CreatedDateTime.ToLocalTime().Date);
                }

                return createdDate.Value;
            }
        }

        private DateOnly? updatedDate;
        private DateTime updatedDateSource;
        [Display(Name = "Updated Date")]
        [JsonIgnore]
        public DateOnly UpdatedDate
        {
            get
            {
                if (!updatedDate.HasValue || updatedDateSource != UpdatedDateTime)
                {
                    updatedDateSource = UpdatedDateTime;
                    updatedDate = DateOnly.FromDateTime(UpdatedDateTime.ToLocalTime().Date);
                }

                return updatedDate.Value;
            }
        }

        [Display(Name = "Updated By")]
        public string UpdatedByName { get; set; }

        /// <summary>
        /// Copies only the created timestamp from auditFields. The next CreatedDate read sees a new
        /// source and recomputes.
        /// </summary>
        public void SetCreated(AuditFields auditFields, string name)
        {
            CreatedByName = name;
            CreatedDateTime = auditFields.CreatedDateTime;
        }

        public void SetUpdated(AuditFields auditFields, string name)
        {
            UpdatedByName = name;
            UpdatedDateTime = auditFields.UpdatedDateTime;
        }
    }
}

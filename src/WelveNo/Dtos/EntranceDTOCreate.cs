/*
 * Input for creating an entrance: required FK_StatesId and FK_SucursalId Guids, an optional
 * Observation, and a required list of EntranceDetailDTOCreate lines. Required rejects a null list
 * but accepts an empty one.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace WelveNo.Dtos
{
    public class EntranceDTOCreate
    {

        [Required]
        public Guid FK_StatesId { get; set; }

        public string Observation { get; set; }

        [Required]
        public Guid FK_SucursalId { get; set; }

        [Required]
      public List<EntranceDetailDTOCreate> EntranceDetails { get; set; }
    }
}

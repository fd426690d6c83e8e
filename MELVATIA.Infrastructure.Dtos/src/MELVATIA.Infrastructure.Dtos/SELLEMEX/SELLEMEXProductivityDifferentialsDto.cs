/*
 * Wraps a list of productivity differential entries in a single object.
 */
using System.Collections.Generic;

namespace MELVATIA.Infrastructure.Dtos.SELLEMEX
{
    public class SELLEMEXProductivityDifferentialsDto
    {
        public List<SELLEMEXProductivityDifferentialDto> SELLEMEXProductivityDifferentials { get; set; }
    }
}

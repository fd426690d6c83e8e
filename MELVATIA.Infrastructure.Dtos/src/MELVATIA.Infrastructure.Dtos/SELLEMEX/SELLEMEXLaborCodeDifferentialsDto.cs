/*
 * Wraps a list of labor code differential entries in one object.
 */
using System.Collections.Generic;

namespace MELVATIA.Infrastructure.Dtos.SELLEMEX
{
    public class SELLEMEXLaborCodeDifferentialsDto
    {
        public List<SELLEMEXLaborCodeDifferentialDto> SELLEMEXLaborCodeDifferentials { get; set; }
    }
}

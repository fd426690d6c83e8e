/*
 * Holds a contract type's integer identifier, name and description.
 */
namespace MELVATIA.Infrastructure.Dtos.Contracts
{
    public class ContractTypeDto
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
    }
}

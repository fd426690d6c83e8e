using MELVATIA.Infrastructure.Dtos.Contacts;

namespace MELVATIA.Tests;

public class DtoValidatorTests
{
    [Fact]
    public void CustomerDtoValidator_RequiresAShortName()
    {
        var validator = new CustomerDtoValidator();

        Assert.True(validator.Validate(new CustomerDto { Name = "Acme" }).IsValid);
        Assert.Equal("Name is required.", Assert.Single(validator.Validate(new CustomerDto { Name = "" }).Errors).ErrorMessage);
        Assert.Equal("Name must be < 200 characters.", Assert.Single(validator.Validate(new CustomerDto { Name = new string('a', 201) }).Errors).ErrorMessage);
    }
}

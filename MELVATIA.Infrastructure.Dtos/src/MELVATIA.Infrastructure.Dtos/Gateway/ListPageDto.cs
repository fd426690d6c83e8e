namespace MELVATIA.Infrastructure.Dtos.Gateway
{
    /// <summary>
    /// A generic DTO fit for use with pages containing a list of <typeparamref name="T"/> objects and no additional data.
    /// </summary>
    /// <typeparam name="T">Type of object contained in the List</typeparam>
    public class ListPageDto<T>
    {
        /// <summary>
        /// List of <typeparamref name="T"/> objects.
        /// </summary>
        public List<T> List { get; set; }
    }
}

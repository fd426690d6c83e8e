// Stand-in for the Blazored.Modal package, which the NuGet registry here does not serve: only the members that MELVATIA's pages call.
using System.Collections;
using Blazored.Modal.Services;
using Microsoft.Extensions.DependencyInjection;

namespace Blazored.Modal;

/// <summary>Parameters handed to the shown component, by parameter name.</summary>
public sealed class ModalParameters : IEnumerable<KeyValuePair<string, object>>
{
    internal readonly Dictionary<string, object> Values = new();

    public void Add(string parameterName, object? value) => Values[parameterName] = value!;

    public IEnumerator<KeyValuePair<string, object>> GetEnumerator() => Values.GetEnumerator();

    IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
}

public sealed class ModalOptions
{
    /// <summary>The shown component draws its own Bootstrap modal markup; the host adds nothing around it.</summary>
    public bool UseCustomLayout { get; set; }
    /// <summary>A click on the backdrop does not cancel (the custom layouts draw their own backdrop).</summary>
    public bool DisableBackgroundCancel { get; set; }
}

/// <summary>The open modal, cascaded into the shown component.</summary>
public sealed class BlazoredModalInstance : IModalReference
{
    private readonly ModalService service;
    private readonly TaskCompletionSource<ModalResult> result = new();

    internal BlazoredModalInstance(ModalService service, string title, Type componentType, ModalParameters parameters)
        => (this.service, Title, ComponentType, Parameters) = (service, title, componentType, parameters);

    public string Title { get; }
    internal Type ComponentType { get; }
    internal ModalParameters Parameters { get; }

    Task<ModalResult> IModalReference.Result => result.Task;

    /// <summary>Closes the modal; the caller's Result completes with this result.</summary>
    public Task CloseAsync(ModalResult modalResult)
    {
        if (service.Remove(this)) result.TrySetResult(modalResult);
        return Task.CompletedTask;
    }

    public Task CancelAsync() => CloseAsync(ModalResult.Cancel());
}

public static class BlazoredModalServiceCollectionExtensions
{
    /// <summary>Registers IModalService; the app also renders &lt;BlazoredModal /&gt; once (e.g. in App.razor) to host the modals.</summary>
    public static IServiceCollection AddBlazoredModal(this IServiceCollection services) => services.AddScoped<IModalService, ModalService>();
}

// Stand-in for the Blazored.Modal package, which the NuGet registry here does not serve: only the members that MELVATIA's pages call.
using Microsoft.AspNetCore.Components;

namespace Blazored.Modal.Services;

public interface IModalService
{
    /// <summary>Opens TComponent in the BlazoredModal host with the given title, parameters and options.</summary>
    IModalReference Show<TComponent>(string title, ModalParameters parameters, ModalOptions options) where TComponent : IComponent;
}

public interface IModalReference
{
    /// <summary>Completes when the modal is closed or cancelled.</summary>
    Task<ModalResult> Result { get; }
}

public sealed class ModalResult
{
    private ModalResult(object? data, bool cancelled) => (Data, Cancelled) = (data, cancelled);

    public object? Data { get; }
    public bool Cancelled { get; }

    public static ModalResult Ok(object? data) => new(data, false);

    internal static ModalResult Cancel() => new(null, true);
}

internal sealed class ModalService : IModalService
{
    internal readonly List<BlazoredModalInstance> Open = new();
    internal event Action? Changed;

    public IModalReference Show<TComponent>(string title, ModalParameters parameters, ModalOptions options) where TComponent : IComponent
    {
        if (Changed is null) throw new InvalidOperationException("No <BlazoredModal /> host is rendered: place one in App.razor.");
        var modal = new BlazoredModalInstance(this, title, typeof(TComponent), parameters ?? new());
        Open.Add(modal);
        Changed.Invoke();
        return modal;
    }

    internal bool Remove(BlazoredModalInstance modal)
    {
        if (!Open.Remove(modal)) return false;
        Changed?.Invoke();
        return true;
    }
}

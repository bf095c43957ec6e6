/*
 * Base class for the view models. It holds an optional model object and Unity container and
 * forwards the model's PropertyChanged notifications as its own. Replacing ModelObject
 * unsubscribes from the old model before subscribing to the new one.
 */
using System.ComponentModel;
using CD_Compare.Events;
using Microsoft.Practices.Unity;

namespace CD_Compare.ViewModels
{
  public abstract class ViewModelBase : NotifyPropertyChangedBase
  {
    private object modelObject;

    protected ViewModelBase()
      : this(null)
    {
    }

    protected ViewModelBase(object model)
      : this(model, null)
    {
    }

    protected ViewModelBase(object model, IUnityContainer unity)
    {
      this.Unity = unity;
      this.ModelObject = model;
    }

    [Browsable(false)]
    public object ModelObject
    {
      get
      {
        return this.modelObject;
      }
      set
      {
        // This is a reference comparison, so assigning the same model again does nothing and never
        // subscribes twice.
        if (this.modelObject == value)
          return;
        this.OnModelObjectChanging();
        this.modelObject = value;
        this.OnModelObjectChanged();
        this.RaisePropertyChanged(nameof (ModelObject));
      }
    }

    protected IUnityContainer Unity { get; set; }

    protected static T Unwrap<T>(ViewModelBase viewModel) where T : class
    {
      // Returns null when the view model is null or when its model is not a T.
      return viewModel?.ModelObject as T;
    }

    protected virtual void OnModelObjectChanging()
    {
      this.ManagePropertyNotificationSubscription(this.modelObject, false);
    }

    protected virtual void OnModelObjectChanged()
    {
      this.ManagePropertyNotificationSubscription(this.modelObject, true);
    }

    private void OnModelPropertyChanged(
      object sender,
      PropertyChangedEventArgs e)
    {
      // The model's property name is re-raised unchanged, so it refreshes only bindings to view
      // model properties with the same name.
      this.RaisePropertyChanged(e.PropertyName);
    }

    private void ManagePropertyNotificationSubscription(
      object model,
      bool subscribe)
    {
      if (!(model is INotifyPropertyChanged notifyingModel))
        return;
      if (subscribe)
        notifyingModel.PropertyChanged += this.OnModelPropertyChanged;
      else
        notifyingModel.PropertyChanged -= this.OnModelPropertyChanged;
    }
  }
}

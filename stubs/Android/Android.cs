// Stands in for the parts of Mono.Android (Android.Views), Xamarin.Android.Support.v7.RecyclerView and
// Xamarin.Forms.Platform.Android that 002's CollectionViewEffect uses, and for the platform's part of
// attaching an element's effects to its native control (a renderer's IEffectControlProvider).
// Registering and resolving effects is Xamarin.Forms' own (Registrar, Effect.Resolve, Element.EffectControlProvider).
using System;
using System.Linq;
using System.Reflection;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace Android.Views
{
    public enum OverScrollMode { Always, IfContentScrolls, Never }

    public class View
    {
        public OverScrollMode OverScrollMode { get; set; } = OverScrollMode.IfContentScrolls;
        public bool HorizontalScrollBarEnabled { get; set; }
        public bool VerticalScrollBarEnabled { get; set; }
    }

    public class ViewGroup : View { }
}

namespace Android.Support.V7.Widget
{
    public class RecyclerView : Android.Views.ViewGroup { }
}

namespace Xamarin.Forms.Platform.Android
{
    public abstract class PlatformEffect : PlatformEffect<global::Android.Views.ViewGroup, global::Android.Views.View> { }

    /// <summary>
    /// The renderer's part: gives an element's platform effects its native control and container, attaching each
    /// effect the element has now or gets later; Dispose detaches them.
    /// </summary>
    public sealed class EffectHost : IEffectControlProvider, IDisposable
    {
        readonly Element _element;
        readonly global::Android.Views.View _control;
        readonly global::Android.Views.ViewGroup _container;

        /// <summary>
        /// Registers the effects that the given assemblies export (ExportEffect, under their ResolutionGroupName), as the
        /// platform's start does through Registrar.RegisterAll; this needs no Device.PlatformServices.
        /// </summary>
        public static void Init(params Assembly[] assemblies)
        {
            foreach (var assembly in assemblies)
            {
                var group = assembly.GetCustomAttributesData().FirstOrDefault(a => a.AttributeType == typeof(ResolutionGroupNameAttribute));
                Registrar.RegisterEffects((string)group?.ConstructorArguments[0].Value ?? assembly.FullName, assembly.GetCustomAttributes<ExportEffectAttribute>().ToArray());
            }
        }

        public EffectHost(Element element, global::Android.Views.View control, global::Android.Views.ViewGroup container = null)
        {
            _control = control;
            _container = container;
            _element = element;
            EffectUtilities.RegisterEffectControlProvider(this, null, element);
        }

        void IEffectControlProvider.RegisterEffect(Effect effect)
        {
            if (effect is PlatformEffect platformEffect)
            {
                platformEffect.SetContainer(_container);
                platformEffect.SetControl(_control);
            }
        }

        public void Dispose() => EffectUtilities.UnregisterEffectControlProvider(this, _element);
    }
}

/*
 * Holds on-demand UI loader registrations grouped by concrete attribute type and hands out loader
 * instances for one attribute type. RegisterOnDemandLoader builds an InstanceProducer for the
 * attribute's LoaderType and appends it, paired with the attribute, under attribute.GetType().
 * GetLoaders looks up that list by TAttribute, optionally filters it by attribute, and resolves an
 * instance for each remaining entry, optionally wrapped through createLoader.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EvsaLix.Extensions;
using EvsaLix.UI.Views;
using SimpleInjector;

namespace EvsaLix.UI.Shell.Composition
{
    internal class OnDemandUILoaderFactory : IOnDemandUILoaderFactory
    {
        private readonly Container _container;
        private readonly Dictionary<Type, List<(OnDemandUILoaderAttribute Attribute, InstanceProducer UILoaderProducer)>> _onDemandLoaders = new Dictionary<Type, List<(OnDemandUILoaderAttribute Attribute, InstanceProducer UILoaderProducer)>>();


        public OnDemandUILoaderFactory(Container container)
        {
            _container = container ?? throw new ArgumentNullException(nameof(container));
        }

        public IReadOnlyList<IOnDemandUILoaderElement> GetLoaders<TAttribute>(Func<TAttribute, bool> filter = null, Func<TAttribute, IOnDemandUILoaderElement, IOnDemandUILoaderElement> createLoader = null) where TAttribute : OnDemandUILoaderAttribute
        {
            // Lookup uses the exact type, so loaders registered with a subclass of TAttribute are
            // not returned for TAttribute.
            if (_onDemandLoaders.TryGetValue(typeof(TAttribute), out var attributes))
            {
                if (filter != null)
                {
                    attributes = attributes.Where(p => filter.Invoke((TAttribute)p.Attribute)).ToList();
                }

                // Under the default transient lifestyle, each GetLoaders call creates new loader
                // instances.
                return attributes.Select(p =>
                                         {
                                             var instance = p.UILoaderProducer.GetInstance() as IOnDemandUILoaderElement;
                                             return createLoader == null ? instance : createLoader.Invoke((TAttribute)p.Attribute, instance);
                                         }).ToList();
            }

            // An attribute type with no registrations yields an empty list, not null.
            return new List<IOnDemandRibbonUILoader>();
        }

        public void RegisterOnDemandLoader(OnDemandUILoaderAttribute attribute, Lifestyle lifestyle = null)
        {
            lifestyle ??= Lifestyle.Transient;
            var registration = lifestyle.CreateRegistration(attribute.LoaderType, _container);
            var producer = new InstanceProducer(typeof(IOnDemandUILoaderElement), registration);
            var type = attribute.GetType();

            // Entries keep their registration order within each attribute type.
            _onDemandLoaders.GetOrAddValue(type, () => new List<(OnDemandUILoaderAttribute Attribute, InstanceProducer UILoaderProducer)>()).Add((attribute, producer));
        }
    }
}

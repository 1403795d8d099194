/*
 * Wraps a Unity dependency-injection container behind IServiceLocator. Callers add
 * interface-to-implementation mappings and resolve them through the explicit interface methods,
 * while the public properties resolve view models directly. Each property getter asks the
 * container again on every read, so whether it returns a new or a shared instance depends on how
 * that type is registered. Dispose releases the container and sets the field to null, so any later
 * resolve throws NullReferenceException.
 */
#region

using System;
using Unity;
using Unity.Resolution;
using Obmelia.Ui.Serviceinterface;
using Obmelia.Ui.ViewModels;

#endregion

namespace Obmelia.Ui.Service
{
    internal class UnityServiceLocator : IServiceLocator
    {
		private UnityContainer _container;

		public UnityServiceLocator()
		{
			_container = new UnityContainer();
		}

		/// <summary>
		/// This is an explicit interface implementation, so Register and Get can be called only
		/// through an IServiceLocator reference.
		/// </summary>
		void IServiceLocator.Register<TInterface, TImplementation>()
        {
			_container.RegisterType(typeof(TInterface), typeof(TImplementation));
		}

		TInterface IServiceLocator.Get<TInterface>()
        {
			return _container.Resolve<TInterface>();
		}

		public void Dispose()
        {
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		protected virtual void Dispose(bool disposing)
        {
			// When called with false, nothing is released, because the container is a managed
			// object.
			if (!disposing)
				return;

			// A second Dispose call returns here and does nothing.
			if (_container == null)
				return;

			_container.Dispose();
			_container = null;
		}

        public EinstellungViewModel Einstellung
        {
            get
            {
                // The override passes 0 to a constructor parameter named "Dummy". It takes effect
                // only where the resolved constructor has a parameter with that name.
                return _container.Resolve<EinstellungViewModel>(new ParameterOverride("Dummy", 0));
            }
        }

        public StatistiktabelleListViewModel Summen
        {
            get
            {
                return _container.Resolve<StatistiktabelleListViewModel>(new ParameterOverride("Dummy", 0));
            }
        }
        public LehrerstammdatumListViewModel Eingabe
        {
            get
            {
                return _container.Resolve<LehrerstammdatumListViewModel>(new ParameterOverride("Dummy", 0));
            }
        }
        public FerienZeitraumListViewModel Ferien
        {
            get
            {
                return _container.Resolve<FerienZeitraumListViewModel>(new ParameterOverride("Dummy", 0));
            }
        }

        public BenutzerListViewModel Benutzer
        {
            get
            {
                return _container.Resolve<BenutzerListViewModel>(new ParameterOverride("Dummy", 0));
            }
        }
        public MaßnahmenübersichtViewModel Maßnahmen
        {
            get
            {
                return _container.Resolve<MaßnahmenübersichtViewModel>(new ParameterOverride("Dummy", 0));
            }
        }
        public MaßnahmenübersichtListViewModel MaßnahmenCont
        {
            get
            {
                return _container.Resolve<MaßnahmenübersichtListViewModel>(new ParameterOverride("Dummy", 0));
            }
        }
        public StartViewModel Start
        {
            get
            {
                return _container.Resolve<StartViewModel>(new ParameterOverride("Dummy", 0));
            }
        }
        public ImportViewModel Import
        {
            get
            {
                // Unlike the other properties, Import is resolved without the "Dummy" override.
                return _container.Resolve<ImportViewModel>();
            }
        }
    }
}

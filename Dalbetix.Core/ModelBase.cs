#region
using System;
using System.Linq;
using Csla;
#endregion

namespace Dalbetix
{
    /// <summary>
    /// Base for the CSLA models in this workbench: the public child factories route through
    /// DataPortal, and each child operation runs as a guard hook (Creating, Fetching, Updating,
    /// Inserting, Deleting), then the work hook, then the after hook.
    /// </summary>
    [global::System.Serializable]
    public abstract class ModelBase<T> : BusinessBase<T> where T : ModelBase<T>
    {
        /// <summary>
        /// A static factory method to create a new model
        /// as a child of another object.
        /// </summary>
        /// <returns>The new object created.</returns>
        public static T CreateAsChild()
        {
            // The DataPortal reaches the protected or private Child_Create overloads through
            // reflection, so renaming or changing their signatures breaks creation without a
            // compile error.
            return DataPortal.CreateChild<T>();
        }

        /// <summary>
        /// A static factory method to create a new model
        /// as a child of another object.
        /// </summary>
        /// <param name="createParam">An Object containing parameter data required during the create operation</param>
        /// <returns>The new object created.</returns>
        public static T CreateAsChild(object createParam)
        {
            return DataPortal.CreateChild<T>(createParam);
        }

        /// <summary>
        /// A static factory method to fetch a new model
        /// as a child of another object.
        /// </summary>
        /// <returns>The fetched object.</returns>
        public static T FetchAsChild()
        {
            return DataPortal.FetchChild<T>();
        }

        /// <summary>
        /// A static factory method to Fetch a new model
        /// as a child of another object.
        /// </summary>
        /// <param name="fetchParam">An Object containing parameter data required during the fetch operation</param>
        /// <returns>The Fetched object.</returns>
        public static T FetchAsChild(object fetchParam)
        {
            // With a parameter, the DataPortal picks the private Child_Fetch(object); without one
            // it picks the parameterless overload.
            return DataPortal.FetchChild<T>(fetchParam);
        }

        /// <summary>
        /// Called when creating a new child model
        /// via the DataPortal_ChildCreate() method.
        /// </summary>
        protected override void Child_Create()
        {            
            // Create runs before base.Child_Create, so the base class runs its own create steps
            // only after the subclass has filled its fields.
            Create(null);
            base.Child_Create();
        }

        /// <summary>
        /// Called when creating a new child model
        /// via the static factory method to create 
        /// an instance as a child of another object.
        /// </summary>
        /// <param name="createParam">Object containing parameter data required 
        /// during the create operation</param>
        private void Child_Create(object createParam)
        {
            Create(createParam);
            base.Child_Create();
        }


        private void Create(object createParam)
        {
            // When Creating returns false, both DoCreate and Created are skipped, but
            // base.Child_Create still runs in the caller.
            if (Creating(createParam))
            {
                DoCreate(createParam);
                Created(createParam);
            }
        }


        /// <summary>
        /// Optional method to override for running code
        /// before the creation of the child object.
        /// </summary>
        /// <param name="createParam">Object containing parameter data required 
        /// during the create operation</param>
        protected virtual bool Creating(object createParam)
        {
            return true;
        }

        /// <summary>
        /// Optional method that will override DataPortal_ChildCreate() with custom creation logic.
        /// </summary>
        protected virtual void DoCreate(object createParam)
        {
        }

        /// <summary>
        /// Optional method to override for running code
        /// after the creation of the child object.
        /// </summary>
        /// <param name="createParam">Object containing parameter data required 
        /// during the create operation</param>
        protected virtual void Created(object createParam)
        { 
        }

        /// <summary>
        /// Called when fetching a Child Model via the 
        /// DataPortal_FetchChild method
        /// </summary>
        private void Child_Fetch()
        {
            // The parameterless path passes null, so a DoFetch override must handle a null
            // fetchParam.
            Fetch(null);
        }

        /// <summary>
        /// Called when fetching a new Child Model via the
        /// static factory method to instantiate the 
        /// object outside the parent object's context.
        /// </summary>
        /// <param name="fetchParam">Object containing parameter 
        /// data required during the fetch operation</param>
        private void Child_Fetch(object fetchParam)
        {
            Fetch(fetchParam);
        }


        private void Fetch(object fetchParam)
        {
            // When Fetching returns false, the object keeps whatever state the DataPortal gave it,
            // with no fields loaded.
            if (Fetching(fetchParam))
            {
                DoFetch(fetchParam);
                Fetched(fetchParam);
            }
        }


        /// <summary>
        /// Optional method to override for running code
        /// before the fetch of the child object.
        /// </summary>
        /// <param name="fetchParam">Object containing parameter data required 
        /// during the fetch operation</param>
        protected virtual bool Fetching(object fetchParam)
        {
            return true;
        }

        /// <summary>
        /// Optional method that will override DataPortal_FetchChild() with custom fetch logic.
        /// </summary>
        protected virtual void DoFetch(object fetchParam)
        {
        }

        /// <summary>
        /// Optional method to override for running code
        /// after the fetch of the child object.
        /// </summary>
        /// <param name="fetchParam">Object containing parameter data required 
        /// during the fetch operation</param>
        protected virtual void Fetched(object fetchParam)
        {
        }

        /// <summary>
        /// Returns the object the DataPortal sends back, so changes made during the save are seen
        /// by the caller.
        /// </summary>
        public override T Save()
        {
            return DataPortal.Update(this as T);
        }

        /// <summary>
        /// Called when this model is being saved as an UPDATE operation in the DataPortal_Update()
        /// </summary>
        protected void Child_Update()
        {
            if (Updating())
            {
                DoUpdate();
                Updated();
            }
        }


        /// <summary>
        /// Optional method to be overridden for any
        /// custom code required as part of the updating 
        /// operation within the Child_Update() method.
        /// </summary>
        protected virtual bool Updating()
        {
            return true;
        }


        /// <summary>
        /// Optional method to be overridden for any custom updating logic
        /// run as part of the Child_Update() method.
        /// </summary>
        protected virtual void DoUpdate()
        {
        }


        /// <summary>
        /// Optional method to be overridden for any custom code
        /// that will be after the updating operation has been completed.
        /// </summary>
        protected virtual void Updated()
        {
        }


        /// <summary>
        /// Called when this model is being saved as an INSERT operation in the DataPortal_Insert()
        /// </summary>
        protected void Child_Insert()
        {
            if (Inserting())
            {
                DoInsert();
                Inserted();
            }
        }

        /// <summary>
        /// Optional method to be overridden for any
        /// custom code required as part of the inserting 
        /// operation within the Child_Insert() method.
        /// </summary>
        protected virtual bool Inserting()
        {
            return true;
        }

        /// <summary>
        /// Optional method to be overridden for any custom inserting logic
        /// run as part of the Child_Insert() method.
        /// </summary>
        protected virtual void DoInsert()
        {

        }

        /// <summary>
        /// Optional method to be overridden for any custom code
        /// that will be run after the inserting operation has been completed.
        /// </summary>
        protected virtual void Inserted()
        {
        }


        /// <summary>
        /// Called when this object is deleted from the object graph.
        /// </summary>
        protected void Child_DeleteSelf()
        {
            // Deleted runs only when Deleting allowed it; a false return leaves the object in the
            // graph with no error raised.
            if (Deleting())
            {
                DoDelete();
                Deleted();
            }
        }

        /// <summary>
        /// Optional method to be overriden for any custom code
        /// required as part of the deletion operation within the
        /// Child_DeleteSelf() method
        /// </summary>
        protected virtual bool Deleting()
        {
            return true;
        }

        /// <summary>
        /// Optional method to be overridden for any custom deletion
        /// logic run as part of the Child_DeleteSelf() method.
        /// </summary>
        protected virtual void DoDelete()
        {
        }

        /// <summary>
        /// Optional method to be overridden for any custom code
        /// that will be run after the deletion operation has been completed.
        /// </summary>
        protected virtual void Deleted()
        {
        }

    }
}

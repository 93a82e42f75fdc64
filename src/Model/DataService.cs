/*
 * Entity Framework access to Diplom records. DataService keeps one BlankContext for its whole
 * lifetime, loads every record into an observable collection, and saves each create, update or
 * delete right away. Disposing the service disposes the context.
 */
using System;
using System.Data.Entity;
using System.Collections.ObjectModel;
using FillBlank.Model;

namespace FillBlank.Model
{
    public interface IDataService
    {
        ObservableCollection<Diplom> GetDiploms();
        int CreateDiplom(Diplom dpl);
        int UpdateDiplom(Diplom dpl);
        int DeleteDiplom(Diplom dpl);
    }
    public class DataService : IDataService, IDisposable
    {
        private BlankContext context;

        public DataService()
        {
            context = new BlankContext();
        }

        public ObservableCollection<Diplom> GetDiploms()
        {
            ObservableCollection<Diplom> OC = new ObservableCollection<Diplom>();
            // Enumerating the DbSet runs a query, and the returned entities stay tracked by this
            // context.
            foreach( Diplom D in context.Diploms)
            {
                OC.Add(D);
            }
            return OC;
        }

        public int CreateDiplom(Diplom dpl)
        {
            context.Diploms.Add(dpl);
            context.SaveChanges();
            // Read after SaveChanges, so a key generated by the database is already filled in.
            return dpl.Id;
        }

        public int UpdateDiplom(Diplom dpl)
        {
            // Persists whatever changes the context is tracking on its entities. dpl only supplies
            // the returned Id, so it has to be an entity from this same context.
            context.SaveChanges();
            return dpl.Id;
        }

        public int DeleteDiplom(Diplom dpl)
        {
            context.Diploms.Remove(dpl);
            context.SaveChanges();

            return 0;
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                context.Dispose();
            }
        }
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

    }
}

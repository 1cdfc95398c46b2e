/*
 * Wraps a native monitoring engine held as an unmanaged pointer, and most methods forward a call
 * to a LibWrapper function with that pointer first. Results come back later through two abstract
 * sink classes. ISink carries status, notifications, credential requests and disconnection, and is
 * given at construction. ISinkView carries provider, group and record data, and is set with
 * SetViewSink. The expected order is construct, Start, then requests, with Stop or Dispose
 * stopping and deleting the engine and clearing the pointer.
 */
using System;
using System.Runtime.ConstrainedExecution;
using System.Collections.Generic;

namespace MonitorClientLib
{
    public class MonitorClient : IDisposable
    {
        private String m_strInstName;
        
        /// <summary>
        /// Callbacks for engine events that belong to no view request. OnStatus reports the id and
        /// parent id of each entry, and OnStatusDelete names by id the entry that went away.
        /// </summary>
        public abstract class ISink
        {
            public abstract void OnStatus( uint id, uint idParent, String name, String value, Indication ind, bool initialImage );
            public abstract void OnStatusDelete( uint id );
            public abstract void OnNotify( uint id, String title, String message, Indication ind, bool showNotification, bool addToEventHistory, DateTime datetime );
            public abstract void OnShowMonitor(int tab);
            public abstract void OnAppWindow(UInt64 hwnd);
            public abstract void OnCredentialRequest( String provclass, String provider, String id, bool passwordOnly, String existingUsername );
            public abstract void OnDisconnected();
        };

        /// <summary>
        /// Callbacks answering RequestProviders, RequestGroups, RequestRecords, SubscribeRecord and
        /// CreateRecord. Each one echoes the domain, provider, group and, where used, filter or
        /// record of its request, so a consumer can match answers to outstanding requests.
        /// </summary>
        public abstract class ISinkView
        {
            public abstract void OnProviders( Domain domain, List<ProvInfo> providers );
            public abstract void OnGroups( Domain domain, String provider, List<String> groups );            
            public abstract void OnRecords( Domain domain, String provider, String group, String filter, bool moreAvailable, uint startPosition, uint continuationPosition, List<String> records );
            public abstract void OnAddRecord( Domain domain, String provider, String group, String filter, String record );
            public abstract void OnDropRecord( Domain domain, String provider, String group, String filter, String record );
            public abstract void OnRecordUpdate( Domain domain, String provider, String group, String record, bool fInitialImage, List<FieldValue> fields );
            public abstract void OnListUpdate( Domain domain, String provider, String group, String record, bool fInitialImage, int totalLength, Dictionary<int,String> items );
            public abstract void OnCreateRecordResponse( Domain domain, String provider, String group, String record, bool fSucceeded, String errorMsg);
        };

        ISink m_sink;
        /// <summary>
        /// Pointer to the native engine; it is null once Stop has run. Methods other than Stop pass
        /// it on unchecked, so they belong between construction and Stop.
        /// </summary>
        unsafe MonCliUnman* m_pUnman;

        /// <summary>
        /// Creates the native engine for the server's named instance. Its callbacks arrive on the
        /// engine's own thread through sink, and later through the sink given to SetViewSink.
        /// </summary>
        public unsafe MonitorClient(String instanceName, ISink sink, bool logProto)
        {
            m_strInstName = instanceName;
            m_sink = sink;
            // The sink is handed to the native side here, which is how engine events reach managed
            // code.
            m_pUnman = LibWrapper.MonCliUnman_new(instanceName, sink, logProto);
        }

        public unsafe void Start()
        {
            // Starts the engine's work; Connected can be polled afterwards to see whether it has
            // reached the server.
            LibWrapper.MonCliUnman_start(m_pUnman);
        }

        public unsafe bool Connected
        {
            get { return LibWrapper.MonCliUnman_isConnected(m_pUnman); }
        }

        public unsafe String GetAppDataDirectory()
        {
            // Copies the null-terminated native string into a new managed string, so the result
            // does not depend on native memory afterwards.
            return new String(LibWrapper.MonCliUnman_getAppDataDirectory(m_pUnman));
        }

        public unsafe String GetResHomeDirectory()
        {
            return new String(LibWrapper.MonCliUnman_getResHomeDirectory(m_pUnman));
        }

        public unsafe void SetViewSink(ISinkView sinkView)
        {
            LibWrapper.MonCliUnman_setViewSink(m_pUnman, sinkView);
        }

        public unsafe void RequestProviders(Domain domain)
        {
            LibWrapper.MonCliUnman_requestProviders(m_pUnman, domain);
        }

        public unsafe void RequestGroups(Domain domain, String provider)
        {
            LibWrapper.MonCliUnman_requestGroups(m_pUnman, domain, provider);
        }

        /// <summary>
        /// Asks for the records of a group matching filter, from startPosition on. The answer
        /// comes back in pages through ISinkView.OnRecords; records added or dropped later come
        /// through OnAddRecord and OnDropRecord until CloseRecordRequest.
        /// </summary>
        public unsafe void RequestRecords(Domain domain, String provider, String group, String filter, uint startPosition)
        {
            LibWrapper.MonCliUnman_requestRecords(m_pUnman, domain, provider, group, filter, startPosition);
        }

        public unsafe void CloseRecordRequest(Domain domain, String provider, String group, String filter)
        {
            LibWrapper.MonCliUnman_closeRecordRequest(m_pUnman, domain, provider, group, filter);
        }

        public unsafe void SubscribeRecord(Domain domain, String provider, String group, String record, bool subscribe)
        {
            LibWrapper.MonCliUnman_subscribeRecord(m_pUnman, domain, provider, group, record, subscribe);
        }

        public unsafe void CreateRecord(Domain domain, String provider, String group, String record, String field)
        {
            LibWrapper.MonCliUnman_createRecord(m_pUnman, domain, provider, group, record, field);
        }

        /// <summary>
        /// Answers ISink.OnCredentialRequest with what the user entered; provclass, provider and id
        /// are those of the request.
        /// </summary>
        public unsafe void CredentialResponse(String provclass, String provider, String id, String username, String password)
        {
            LibWrapper.MonCliUnman_credentialResponse(m_pUnman, provclass, provider, id, username, password);
        }


        public unsafe void Stop()
        {           
            // Reading the pointer into a local and testing it for null makes a second Stop, for
            // example Dispose after Stop, do nothing. Without the test the engine would be stopped
            // and deleted twice.
            MonCliUnman* tmp = this.m_pUnman;
            if (tmp != null)
            {
                // The engine is stopped before it is deleted, so its work ends before its memory
                // is released.
                LibWrapper.MonCliUnman_stop(tmp);
                LibWrapper.MonCliUnman_delete(tmp);
            }
            // Clearing the field keeps the deleted engine from being reached through this object
            // again.
            m_pUnman = null;
        }

        private void Destroy()
        {
            this.Stop();
        }

        public unsafe String GetProductName()
        {
            // Reads a LibWrapper constant rather than the engine, so it needs no live pointer and
            // also works after Stop.
            return new String(LibWrapper.szPRODUCT_NAME);
        }

        public unsafe String GetProductVersion()
        {
            return new String(LibWrapper.szPRODUCT_VERSION);
        }        

        protected virtual void Dispose(bool disposing)
        {
            // Only the disposing path releases the engine; a call with disposing false does
            // nothing here.
            if ( disposing )
                Stop();
        }

        public void Dispose()
        {
            Dispose(true);            
            // Dispose has already released the engine, so finalization of this object is skipped.
            GC.SuppressFinalize(this);
        }
    }
}

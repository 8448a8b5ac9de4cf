/*
 * Implements the client side of the service's callback contract as one shared object. Incoming
 * one-way Notify and NewTagDef calls are passed on to the handlers added through the two events.
 * Handlers must be subscribed on Instance before a call arrives; if none are subscribed, the call
 * is only logged to the console.
 */
using System;

namespace WCF
{
    public class Callback : ICallback
    {
        public delegate void newFileCallback(string type, string model, string serial, DateTime date, string seq, string filename);
        public delegate void newTagCallback(string type, string model, string serial);
        /// <summary>
        /// These are the backing delegates for the custom event accessors. Notify and NewTagDef
        /// invoke them directly, so a handler that throws stops later handlers and skips the
        /// console line.
        /// </summary>
        private newFileCallback fileCallback;
        private newTagCallback tagCallback;
        public event newFileCallback MyFileCallback
        {
            add { fileCallback += value; }
            remove { fileCallback -= value; }
        }
        public event newTagCallback MyTagCallback
        {
            add { tagCallback += value; }
            remove { tagCallback -= value; }
        }
        static Callback instance = null;
        /// <summary>
        /// The constructor is private, so the lazily created Instance is the only way to get a
        /// Callback.
        /// </summary>
        Callback()
        {
        }
        public static Callback Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new Callback();
                }
                return instance;
            }

        }
        public void Notify(string type, string model, string serial, DateTime date, string seq, string filename)
        {
            if (fileCallback != null)
            {
                fileCallback(type, model, serial, date, seq, filename);
                Console.WriteLine("Callback Called + " + type + " " + model + " " + serial);
            }
            else
            {
                Console.WriteLine("Noting Registered + ");
            }

        }
        public void NewTagDef(string type, string model, string serial)
        {
            if (tagCallback != null)
            {
                tagCallback(type, model, serial);
                Console.WriteLine("Callback Called + " + type + " " + model + " " + serial);
            }
            else
            {
                Console.WriteLine("Noting Registered + ");
            }
        }

    } 
}

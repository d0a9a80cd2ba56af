/*
 * Keeps per-template state for the process in three parallel ArrayLists, where a template's name,
 * lock flag and next order number share one index. Register appends to all three lists at once,
 * and every lookup that misses registers the name first, so each method works on unknown names.
 * Order numbers start at 1 and advance in steps of two. GetLastOrder and BackOrders step back by
 * two without going below 1, and ResetOrders sets the number back to 1.
 */
using System;
using System.Collections;

namespace TemplateUtility
{
    public static class TemplateRegistry
    {
        /// <summary>
        /// A template's index in this list is its id; entries are never removed, so indexes into
        /// the other two lists stay valid.
        /// </summary>
        private static ArrayList registeredTemplates = new ArrayList();
        private static ArrayList isLocked = new ArrayList();
        private static ArrayList nextOrderNumbers = new ArrayList();

        public static int Register(string templateName)
        {
            //Assert condition that templateName is not in the registry.
            int index = TemplateRegistry.findTemplateIndex(templateName);
            // A name that is already present is not added again, and the call returns -1.
            if (index >= 0) {
                return -1;
            }

            //Add name to the registry
            TemplateRegistry.registeredTemplates.Add(templateName);

            //Init the lock for the template
            TemplateRegistry.isLocked.Add(false);

            //init the next order number
            TemplateRegistry.nextOrderNumbers.Add(1);

            // Returns the index of the new entry.
            return TemplateRegistry.registeredTemplates.Count - 1;
        }

        public static int Reregister(string oldName,string templateName)
        {
            int index = TemplateRegistry.findTemplateIndex(oldName);
            if (index >= 0)
            {
                // Renaming in place keeps the template's lock flag and order number.
                TemplateRegistry.registeredTemplates[index] = templateName;
                return index;
            }
            //Add the template if the template is not found.
            return TemplateRegistry.Register(templateName);
        }


        public static int Unregister(string templateName)
        {
            int index = TemplateRegistry.findTemplateIndex(templateName);
            if (index >= 0)
            {
                //Do not mess up of index numbers.
                TemplateRegistry.registeredTemplates[index] = "unregistered";
                // Both paths return -1; the slot stays in place with its lock flag and order
                // number.
                return -1;
            }

            return -1;
            
        }

        /// <summary>
        /// Returns the current order number and stores that number plus two, so a new template
        /// gives 1, then 3, then 5.
        /// </summary>
        public static int GetNextOrder(string templateName)
        {
            int index = TemplateRegistry.findTemplateIndex(templateName);
            if (index < 0)
            {
                index = TemplateRegistry.Register(templateName);
            }


            // Convert.ToInt16 limits the stored number to 32767; a larger value throws
            // OverflowException.
            int nextOrderNumber = Convert.ToInt16(TemplateRegistry.nextOrderNumbers[index]);
            
            //set next order
            TemplateRegistry.nextOrderNumbers[index] = nextOrderNumber + 2;


            // returns the next order number
            return nextOrderNumber;

        }

        public static int GetLastOrder(string templateName)
        {
            int index = TemplateRegistry.findTemplateIndex(templateName);
            if (index < 0)
            {
                index = TemplateRegistry.Register(templateName);
                return 1;
            }
            // Returns the last number handed out, which is next minus two and never less than 1.
            // After 1 and 3 have been given, next is 5 and this returns 3.
            return Math.Max(Convert.ToInt16(TemplateRegistry.nextOrderNumbers[index]) - 2, 1);
        }

        public static int BackOrders(string templateName)
        {
            int index = TemplateRegistry.findTemplateIndex(templateName);
            if (index < 0)
            {
                index = TemplateRegistry.Register(templateName);
            }

            //decrement by 2
            int nextOrderNumber = Convert.ToInt16(TemplateRegistry.nextOrderNumbers[index]) - 2;
            // Steps next back by two without going below 1: 5 becomes 3, 3 becomes 1, and 1 stays
            // 1.
            if (nextOrderNumber > 0)
            {
                TemplateRegistry.nextOrderNumbers[index] = Math.Max(Convert.ToInt16(TemplateRegistry.nextOrderNumbers[index]) - 2, 1);
            }
            else
            {
                TemplateRegistry.nextOrderNumbers[index] = 1;
            }

            //return the new next order
            return Convert.ToInt16(TemplateRegistry.nextOrderNumbers[index]);
        }

        public static bool SetLock(string templateName, bool lockState)
        {
            int index = TemplateRegistry.findTemplateIndex(templateName);
            if (index < 0)
            {
                index = TemplateRegistry.Register(templateName);
            }
            // The return value is the stored value, which always equals lockState.
            TemplateRegistry.isLocked[index] = lockState;
            return (bool)TemplateRegistry.isLocked[index];

        }

        public static bool IsLocked(string templateName)
        {
            int index = TemplateRegistry.findTemplateIndex(templateName);
            if (index < 0)
            {
                index = TemplateRegistry.Register(templateName);
            }
            // An unknown name is registered as unlocked, so it returns false.
            return (bool)TemplateRegistry.isLocked[index];
        }

        public static int ResetOrders(string templateName)
        {

            int index = TemplateRegistry.findTemplateIndex(templateName);
            if (index < 0)
            {
                index = TemplateRegistry.Register(templateName);
            }

            //reset the nextOrder
            TemplateRegistry.nextOrderNumbers[index] = 1;

            return 1;
        }

        #region support functions

        private static int findTemplateIndex(String templateName)
        {
            // IndexOf uses string equality, so matching is exact and case-sensitive; a name that
            // has been unregistered no longer matches.
            return TemplateRegistry.registeredTemplates.IndexOf(templateName);

        }

        #endregion

    }
}

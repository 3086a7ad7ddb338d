/*
 * Splits a raw argument array into collections, each holding an optional command name and a list
 * of options with their values. GetArgumentDataCollectionListFromArray classifies tokens with the
 * CheckIf methods, buffers them and flushes the buffer through ExtractArgumentDataList, which
 * groups it per option via GetArgumentDataListFromList and ReadArgumentNameAndValuesFromList.
 * Tokens starting with '/' are skipped, and any failure surfaces as InvalidArgumentException.
 */
using Torderel.Framework.PlugInMicroKernel;
using Torderel.Framework.PlugInModel;
using Torderel.TaskCreator.Business.Exceptions;
using Torderel.TaskCreator.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;


namespace Torderel.TaskCreator.Business.ConsoleArgumentService
{
    [Service(typeof(IConsoleArgumentService))]
    public class ConsoleArgumentService : IConsoleArgumentService
    {
        #region Public Methods
        public bool CheckIfParameter(string text)
        {
            if (text.IndexOf('/') == 0 && text.Length > 1)
                return true;

            return false;

        }

        public bool CheckIfCommand(string text)
        {
            if (text.IndexOf('[') == 0 && text.Length > 1)
                return true;

            return false;
        }

        public bool CheckIfCommandEnd(string text)
        {
            // True for a lone ']' or when the first ']' is the last character, as in 2]; empty
            // text also passes, since -1 equals Length - 1.
            if ((text.IndexOf(']') == 0 && text.Length == 1) || text.IndexOf(']') == text.Length - 1)
                return true;

            return false;
        }

        public bool CheckIfArgument(string text)
        {
            // A lone hyphen or en dash is neither option nor value, so the parsers drop it.
            if (text.IndexOf('-') == 0 || text.IndexOf('–') == 0)
            {
                if (text.Length > 1)
                    return true;
            }

            return false;
        }

        public bool CheckIfValue(string text)
        {
            text = text.TrimEnd(',');

            // Trailing commas go first, so a, is tested as a; a lone '/' and empty text also count
            // as values.
            if (text.IndexOf('-') != 0 && text.IndexOf('–') != 0 && text.IndexOf('[') != 0)
                return true;

            return false;
        }

        public string GetCommandName(string text)
        {
            return text.TrimStart('[');
        }

        public string GetArgumentName(string text)
        {
            // The hyphen goes before the en dash, so -–x gives x but –-x gives -x.
            text = text.TrimStart('-');
            text = text.TrimStart('–');
            return text;
        }

        public string GetValue(string text)
        {
            text = text.TrimEnd(',');

            // Each quote kind is trimmed from both ends in turn, so „abc“, loses the comma, then
            // „, then “, giving abc.
            text = text.Trim('"');
            text = text.Trim('„');
            text = text.Trim('“');
            return text;
        }

        /// <summary>
        /// The last option token sets the name and values append in order, so -a 1 2 gives a with 1
        /// and 2; without an option token the name stays unset.
        /// </summary>
        public IArgumentData ReadArgumentNameAndValuesFromList(List<string> liste)
        {
            IArgumentData oneArgument = new ArgumentData();
            oneArgument.ArgumentValues = new List<string>();
            foreach (string entry in liste)
            {
                if (CheckIfCommand(entry))
                    throw new InvalidArgumentException("Syntax-Error: No Command-Argument expected " + entry);

                else if (CheckIfArgument(entry))
                    oneArgument.ArgumentName = GetArgumentName(entry);
                else if (CheckIfValue(entry))
                {
                    string value = GetValue(entry);
                    oneArgument.ArgumentValues.Add(value);
                }
            }

            return oneArgument;
        }

        public IList<IArgumentData> GetArgumentDataListFromList(List<string> list)
        {
            IList<IArgumentData> result = new List<ArgumentData>().ToList<IArgumentData>();
            List<string> argumentDataCollection = new List<string>();
            int nr = 0;
            bool argumentFound = false;

            foreach (string item in list)
            {
                nr++;
                if (CheckIfCommand(item))
                    throw new InvalidArgumentException("Syntax-Error: No Command-Argument expected " + item);
                else if (CheckIfArgument(item))
                {
                    // Each option closes the group gathered so far; values before the first option
                    // join its group, so -a 1 -b 2 3 gives a:[1] and b:[2,3].
                    if (argumentFound)
                    {
                        result.Add(ReadArgumentNameAndValuesFromList(argumentDataCollection));
                        argumentDataCollection = new List<string>();
                    }
                    argumentDataCollection.Add(item);
                    argumentFound = true;
                }
                else if (CheckIfValue(item))
                {
                    string value = GetValue(item);
                    argumentDataCollection.Add(item);
                }

                // With no option token nothing is added and the values are dropped.
                if (argumentFound && nr == list.Count)
                    result.Add(ReadArgumentNameAndValuesFromList(argumentDataCollection));
            }
            return result;
        }


        public IList<IArgumentDataCollection> GetArgumentDataCollectionListFromArray(string[] array)
        {            
            try
            {
                IList<IArgumentDataCollection> listArgumentDataCollection = new List<ArgumentDataCollection>().ToList<IArgumentDataCollection>();
                IArgumentDataCollection argumentData = new ArgumentDataCollection();
                List<string> liste = new List<string>();

                bool inCommand = false;
                int count = 0;

                foreach (string item in array)
                {
                    count++;

                    if (!CheckIfParameter(item))
                    {
                        //It could be a CommandEnd like [...]
                        if (CheckIfCommandEnd(item))
                        {
                            // Checked before the command test: text before the bracket, like 2
                            // from 2], becomes the block's last token, while [Trigger] leaves
                            // [Trigger, which GetArgumentDataListFromList rejects.
                            if (item.Count() > 1)
                            {
                                liste.Add(item.Remove(item.Count() - 1));
                            }

                            // Adds the collection even with nothing pending, so [Trigger followed
                            // by ] gives Trigger with no options.
                            ExtractArgumentDataList(listArgumentDataCollection, ref argumentData, ref liste);
                            inCommand = false;

                        }
                        //It could be a CommandStart like [Trigger...]
                        else if (CheckIfCommand(item))
                        {
                            // Pending tokens from outside a block become a collection without a
                            // command name.
                            if (liste.Count > 0)
                                ExtractArgumentDataList(listArgumentDataCollection, ref argumentData, ref liste);

                            argumentData.CommandName = GetCommandName(item);
                            inCommand = true;

                        }
                        //It could be a argument like -x
                        else if (CheckIfArgument(item))
                        {
                            // Outside a block each option starts a new collection, so -a 1 -b 2
                            // gives two; inside [Trigger -a 1 -b 2] both stay in Trigger.
                            if (liste.Count > 0 && inCommand == false)
                                ExtractArgumentDataList(listArgumentDataCollection, ref argumentData, ref liste);

                            liste.Add(item);

                            // The last token flushes, so an unclosed block is still added; a
                            // trailing [X block adds nothing itself.
                            if (array.Length == count)
                                ExtractArgumentDataList(listArgumentDataCollection, ref argumentData, ref liste);

                        }
                        //It could be a value without argument
                        else if (CheckIfValue(item))
                        {
                            liste.Add(item);

                            if (array.Length == count)
                                ExtractArgumentDataList(listArgumentDataCollection, ref argumentData, ref liste);
                        }
                    }
                }

                if (liste.Count > 0)
                    ExtractArgumentDataList(listArgumentDataCollection, ref argumentData, ref liste);

                return listArgumentDataCollection;
            }
            catch(Exception ex)
            {
                // Wraps every failure, including null tokens, with the original as inner
                // exception.
                throw new InvalidArgumentException("Arguments invalid: ", ex);
            }
        }

        #endregion
        #region Private Methods
        private void ExtractArgumentDataList(IList<IArgumentDataCollection> argumentDataCollectionList, ref IArgumentDataCollection argumentDataCollection, ref List<string> argumentList)
        {
            IList<IArgumentData> listArgumentData = GetArgumentDataListFromList(argumentList);
            argumentDataCollection.ArgumentList = listArgumentData;
            argumentDataCollectionList.Add(argumentDataCollection);
            // Fresh instances replace both ref targets, so later tokens cannot alter the
            // collection just added.
            argumentDataCollection = new ArgumentDataCollection();
            argumentList = new List<string>();
        }
        #endregion
    }
}

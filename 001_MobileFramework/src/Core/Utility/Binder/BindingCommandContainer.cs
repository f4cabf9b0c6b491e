/*
 * Hands out one cached Xamarin.Forms Command per calling property name, and can make a command
 * fire only after a given number of taps. Commands are keyed by the CallerMemberName, so repeated
 * getter calls return the same instance, and the first registration for a name is kept while later
 * actions for that name are ignored. Tap counting uses one name and one counter shared by all
 * commands of the container.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Xamarin.Forms;

namespace MobileFramework.Core.Utility.Binder
{
    public class BindingCommandContainer : IBindingCommandContainer
    {
        private readonly Dictionary<string, InnerCommand> stock;

        /// <summary>
        /// Shared tap state: the name of the multi-tap command tapped last and how many consecutive
        /// taps it has received.
        /// </summary>
        private string lastCommandName;
        private int lastTapCount;

        public BindingCommandContainer()
        {
            stock = new Dictionary<string, InnerCommand>();
        }

        public Command BindedCommand(Action action, [CallerMemberName] string propertyName = "")
        {
            return BindedCommand(0, action, propertyName);
        }

        /// <summary>
        /// Tap counts of 0 or 1 execute directly. For 3 required taps, tap one sets the name and
        /// count 1, tap two raises it to 2, and tap three reaches 3, clears the state and executes.
        /// Tapping another multi-tap command in between restarts the count for that command.
        /// </summary>
        public Command BindedCommand(int numberOfTapsRequired, Action execute, [CallerMemberName] string propertyName = "")
        {
            Action inner;
            if (numberOfTapsRequired > 1)
            {
                inner = () =>
                {
                    if (lastCommandName == propertyName)
                    {
                        stock.TryGetValue(propertyName, out InnerCommand innerCommand);
                        if (innerCommand != null)
                        {
                            lastTapCount++;
                            if (lastTapCount >= innerCommand.NumberOfTapsRequired)
                            {
                                lastCommandName = null;
                                lastTapCount = 0;
                                execute();
                            }

                            // Taps below the threshold are swallowed here, so the command does
                            // nothing until the count is reached.
                            return;
                        }
                    }

                    lastCommandName = propertyName;
                    lastTapCount = 1;
                };
            }
            else
            {
                inner = execute;
            }

            // The wrapper built above is discarded when a command for this name already exists;
            // the stored command keeps its original action and tap count.
            stock.TryGetValue(propertyName, out InnerCommand command);
            if (command == null)
            {
                command = new InnerCommand(inner, numberOfTapsRequired);
                stock.Add(propertyName, command);
            }

            return command.Command;
        }

        public Command BindedCommand(Action<object> action, [CallerMemberName] string propertyName = "")
        {
            return BindedCommand(0, action, propertyName);
        }

        /// <summary>
        /// Same counting as the parameterless overload, but it passes the command parameter of the
        /// final tap to execute.
        /// </summary>
        public Command BindedCommand(int numberOfTapsRequired, Action<object> execute, [CallerMemberName] string propertyName = "")
        {
            Action<object> inner;
            if (numberOfTapsRequired > 1)
            {
                inner = obj =>
                {
                    if (lastCommandName == propertyName)
                    {
                        stock.TryGetValue(propertyName, out InnerCommand innerCommand);
                        if (innerCommand != null)
                        {
                            lastTapCount++;
                            if (lastTapCount >= innerCommand.NumberOfTapsRequired)
                            {
                                lastCommandName = null;
                                lastTapCount = 0;
                                execute(obj);
                            }

                            return;
                        }
                    }

                    lastCommandName = propertyName;
                    lastTapCount = 1;
                };
            }
            else
            {
                inner = execute;
            }

            stock.TryGetValue(propertyName, out InnerCommand command);
            if (command == null)
            {
                command = new InnerCommand(inner, numberOfTapsRequired);
                stock.Add(propertyName, command);
            }

            return command.Command;
        }

        /// <summary>
        /// Holds the Command together with the tap count it was registered with, which the counting
        /// closure reads back through stock.
        /// </summary>
        internal class InnerCommand
        {
            public InnerCommand(Action execute, int tap = 0)
            {
                Command = new Command(execute);
                NumberOfTapsRequired = tap;
            }

            public InnerCommand(Action<object> execute, int tap = 0)
            {
                Command = new Command(execute);
                NumberOfTapsRequired = tap;
            }

            public Command Command { get; }

            public int NumberOfTapsRequired { get; }
        }
    }
}

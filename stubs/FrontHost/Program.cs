// Stand-in for the iiko Front register, which can't be had here: it does the register's part and no
// more. It gives the plugin a host terminal and restaurant from its arguments (terminal name,
// restaurant name, department code), writes the register's log to standard output, loads
// Plugin.EntryPoint and keeps it loaded until standard input ends or a line is entered.
using System;
using System.IO;
using Resto.Front.Api;

namespace FrontHost
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            PluginContext.Log = new HostLog(Console.Out);
            PluginContext.Operations = new HostOperations(args);
            using (new Plugin.EntryPoint())
            {
                Console.ReadLine();
            }
        }
    }

    /// <summary>
    /// One line an entry: the level and the message, and for an error the exception's type and message.
    /// </summary>
    public sealed class HostLog : ILog
    {
        private readonly TextWriter _output;

        public HostLog(TextWriter output)
        {
            _output = output;
        }

        public void Info(string message) => _output.WriteLine("Info: " + message);
        public void Warn(string message) => _output.WriteLine("Warn: " + message);
        public void Error(string message) => _output.WriteLine("Error: " + message);

        public void Error(string message, Exception exception) =>
            _output.WriteLine($"Error: {message} ({exception.GetType().Name}: {exception.Message})");
    }

    /// <summary>
    /// Without all three arguments the register has no host terminal, and asking for it throws.
    /// </summary>
    public sealed class HostOperations : IOperationService, ITerminal, IRestaurant
    {
        private readonly string[] _args;

        public HostOperations(string[] args)
        {
            _args = args;
        }

        public Guid Id { get; } = Guid.NewGuid();
        string ITerminal.Name => _args[0];
        string IRestaurant.Name => _args[1];
        public string DepartmentCode => _args[2];

        public ITerminal GetHostTerminal() => _args.Length < 3
            ? throw new InvalidOperationException("The register has no host terminal.")
            : this;

        public IRestaurant GetHostRestaurant() => _args.Length < 3
            ? throw new InvalidOperationException("The register has no host restaurant.")
            : this;
    }
}

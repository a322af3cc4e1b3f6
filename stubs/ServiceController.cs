// Stand-in for the Windows service manager's System.ServiceProcess.ServiceController, which Mono
// does not implement here. It is compiled into the explorer where that manager is absent and serves
// the one service G_Api_Server by controlling the G_Api_Server stand-in process: Start() runs the
// executable that the setting G_API_SERVER names, Stop() ends every process of that name.
using System.Diagnostics;

namespace System.ServiceProcess
{
    public enum ServiceControllerStatus
    {
        Stopped = 1,
        StopPending = 3,
        Running = 4
    }

    public class ServiceController
    {
        private const string Server = "G_Api_Server";

        public ServiceController(string name)
        {
            ServiceName = name;
        }

        public string ServiceName { get; }

        public ServiceControllerStatus Status => Processes().Length > 0 ? ServiceControllerStatus.Running : ServiceControllerStatus.Stopped;

        public static ServiceController[] GetServices()
        {
            return new[] { new ServiceController(Server) };
        }

        public void Stop()
        {
            Process[] running = Processes();
            if (running.Length == 0)
                throw new InvalidOperationException($"Cannot stop {ServiceName} service: it has not been started.");
            foreach (Process process in running)
            {
                process.Kill();
                process.WaitForExit();
            }
        }

        public void Start()
        {
            if (Processes().Length > 0)
                throw new InvalidOperationException($"Cannot start service {ServiceName}: an instance of the service is already running.");
            Process.Start(new ProcessStartInfo(Environment.GetEnvironmentVariable("G_API_SERVER")) { UseShellExecute = false });
        }

        private Process[] Processes()
        {
            if (ServiceName != Server)
                throw new InvalidOperationException($"Service {ServiceName} was not found on computer '.'.");
            return Process.GetProcessesByName(Server);
        }
    }
}

using Alrizo.Data.Entity;
using Alrizo.TorraTec.DataModel;
using Alrizo.TorraTec.StatModel;
using Alrizo.Simulation.Engine;
using Alrizo.Task.Execution;
using System.Collections.Concurrent;
using System.Security.Cryptography;
using System.Threading;
using System.Timers;
using Time = Alrizo.Simulation.Engine.Time;
using Timer = System.Threading.Timer;

namespace Alrizo.TorraTec.Simulation
{
}

using System.Threading;
using System.Data.OleDb;

namespace Solvetix.Core.Data
{
    /// <summary>
    /// Base for operations repeated when they fail, pausing 100 ms between attempts.
    /// </summary>
    public abstract class AccessOperation
    {
        /// <summary>
        /// Количество попыток выполнить операцию с данными
        /// </summary>
        private readonly int ATTEMPT_NUMBER = 30;

        /// <summary>
        /// Необходимость повторить выполнение операции с данными
        /// </summary>
        private bool _continueRun = true;

        /// <summary>
        /// Реализация протокола выполнения операции
        /// </summary>
        protected abstract void Run();

        /// <summary>
        /// Реализация пытается выполнить операцию с данными до тех пор, пока операция 
        /// не будет успешна или не будут исчерпаны попыткии 
        /// количество попыток определяется в ATTEMPT_NUMBER
        /// </summary>
        protected void DBOperationRun()
        {
            int attemptNumber = 0;
            // The condition allows one more attempt than ATTEMPT_NUMBER, but the catch rethrows
            // when attemptNumber equals ATTEMPT_NUMBER, so at most 30 runs happen.
            while (_continueRun && attemptNumber <= ATTEMPT_NUMBER)
            {
                try
                {
                    attemptNumber++;
                    Run();
                    // Because _continueRun is a field and is never reset, a second call on the
                    // same instance does nothing.
                    _continueRun = false;
                }
                catch
                {
                    if (attemptNumber == ATTEMPT_NUMBER)
                        throw;
                    Thread.Sleep(100);
                }
            }
        }
    }
}

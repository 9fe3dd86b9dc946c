using System.Runtime.InteropServices;

namespace TordeRio.Dix.State
{
	/// <summary>
	/// Basis ist der DixStateUpdateTimer; Die interne Zähleinheit ist ms
	/// </summary>
	[ComVisible(false)]
	public class DixStateCounter 
	{    	
		/// <summary>
		/// zählrichtung
		/// </summary>
		public CountDirection Direction;

		/// <summary>
		/// Anfangswert
		/// </summary>
		public int Preset;
		
		/// <summary>
		/// Wert nach dem wieder neu gestartet wird bzw AutoStop bzw endwert
		/// </summary>
		public int ReloadAfter;
		
		
		/// <summary>
		/// zubetrieb nehmen bzw PresetValue auf Preset setzen
		/// </summary>
		public bool AutoReload;
		
		/// <summary>
		/// Zähler ist enabled
		/// </summary>
		public bool Enabled;
		
		/// <summary>
		/// Aktueller Zählerstand
		/// </summary>
		public int Value;
		
		/// <summary>
		/// stoppt den Zähler nach dem letzten wert, dieser wird nicht überschritten
		/// dazu muss Autoreload false sein
		/// </summary>
		public bool AutoStop;

		/// <summary>
		/// der zähler wurde beendet, kann bei AutoStop und Autoreload false genutzt werden
		/// </summary>
		public bool Finished;
		

        /// <summary>
        /// Ticks happen after this many ms of Clock calls, counted in steps of
        /// DixEvents.TickResolution.
        /// </summary>
        public int TimeInterval = 1000;
        public int Increment = 1;

        /// <summary>
        /// kann vom aufrufer gelesen werden und zeigt an ob der Zähler läuft start/stop
        /// </summary>
        public bool Started;


		/// <summary>
		/// intern Time since last tick in msec.
		/// </summary>
		private int Time;

		
		/// <summary>
		/// A counter created with a state is started, clocked and stopped by that state; one
		/// created without a state has to be driven by its owner.
		/// </summary>
		public DixStateCounter(DixState state) 
		{	
		  if (state != null) {  
			((IInternalAccessorDixState) state).AddStateCounter(this);
		  }
		}

        public DixStateCounter()
        {
            
        }

        /// <summary>
        /// getter ohne variablenzuweisung! da setzt tick und rollt zurück
        /// </summary>
        public bool IsRunning
        {
            get
            {
                return Enabled;
            }
        }

		/// <summary>
		/// Addiert die Schrittweite zum aktuellen counter .
		/// zählt die übergebene schrittweise nach oben / unten!
		/// </summary>
		private void Tick()
		{
			if (Direction== CountDirection.Up) 
			{
				Value += Increment;

				// With AutoReload counting up, Value goes back to Preset once it passes
				// ReloadAfter, e.g. Preset 0, ReloadAfter 3 counts 0,1,2,3,0.
				if(AutoReload==true && Value > ReloadAfter)
				{
					Value = Preset;
				}

				// AutoStop counting up stops once Value passes ReloadAfter, but StopIntern then
				// sets Value to 0.
				if(AutoStop==true && Value > ReloadAfter)
				{
					Value = ReloadAfter;
					StopIntern();
				}

				return;
			}

			{
				Value -= Increment;

				// Counting down, reload happens below ReloadAfter, while AutoStop below triggers
				// already at ReloadAfter.
				if(AutoReload==true && Value < ReloadAfter)
				{
					Value = Preset;
				}

				if(AutoStop==true && Value <= ReloadAfter)
				{
					Value = ReloadAfter;
					StopIntern();
				}
				return;
			}
		}

        
		/// <summary>
		/// CheckTick
		/// </summary>
		/// <returns></returns>
        private bool CheckTick()
		{
			if (this.Time >= TimeInterval )
			{
				// Time is reset rather than reduced, so any ms past the interval are dropped and a
				// tick never comes twice in one Clock.
				Time = 0;
				return true;
			}

			return false;
		}

		/// <summary>
		/// Clock
		/// </summary>
		public void Clock()
		{
			// A stopped or auto-stopped counter does not gather time, so Restart or Start is
			// needed to resume.
			if (Enabled == false)
				return;

			Time += DixEvents.TickResolution;

			if(CheckTick()) Tick();
		}


		/// <summary>
		/// Restart
		/// </summary>
		public void Restart()
		{
			Value = Preset;
			Time = 0;
			Enabled = true;
			Finished = false;
			Started = true;
		}

		/// <summary>
		/// Start
		/// </summary>
		public void Start()
		{
			this.Value = Preset;
			this.Time = 0;
			this.Enabled = true;
			this.Finished = false;
			this.Started = true;
		}

		/// <summary>
		/// Stop
		/// </summary>
		private void StopIntern()
		{
			// Finished stays true while Started stays unchanged, so after an auto-stop callers can
			// see it ended without being stopped.
			Enabled = false;
			Time = 0;
			Value = 0;
			Finished = true;
		}

		public void Stop()
		{
			StopIntern();
			this.Started = false;
		}

		/// <summary>
		/// Reset
		/// </summary>
		public void Reset()
		{
			// Unlike Start, Reset does not enable the counter.
			Value = Preset;
			Time = 0;
			Finished=false;
		}

	}
}

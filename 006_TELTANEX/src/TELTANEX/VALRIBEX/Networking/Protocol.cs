/*
 * Base for protocols that move frames through two first-in, first-out queues. SendFrame adds to
 * the outbound queue and ReceiveFrame takes from the inbound queue, while derived classes fill the
 * inbound side and drain the outbound side through the protected put and get methods. Counts, puts
 * and gets all lock the queue's SyncRoot, so producer and consumer threads can work on the same
 * queue. Once _Stopping is true, new frames in either direction are dropped without any error.
 * Both get methods return null at once when empty rather than waiting.
 */
namespace TELTANEX.VALRIBEX.Networking
{
  using System.Collections;



  internal abstract class Protocol
  {
    public const ushort IQNETWORK_BROADCAST_NODE = 0xFFFF;
    public delegate void NetworkMessageHandler(NetMsgTypes MsgType,string s);


    protected Queue _InboundQ = new Queue();
    protected Queue _OutboundQ = new Queue();


		protected IPhyStream _PhyStream;
		protected IPhy _Phy;
		/// <summary>
		/// While true, InboundPut and OutboundPut return without queuing, so frames handed over
		/// during shutdown are lost.
		/// </summary>
		protected bool _Stopping;


		public Protocol()
		{
		}


		public abstract bool Start(Hashtable startupParams);
		public abstract bool Stop();

		public IPhyStream PhyStream
		{
			get
			{
				return _PhyStream;
			}

			set
			{
				_PhyStream = value;
			}
		}

		public IPhy Phy
		{
			get
			{
				return _Phy;
			}

			set
			{
				_Phy = value;
			}
		}

		public  void SendFrame(IQFRAME Frame)
		{
			OutboundPut(Frame);
		}

		public IQFRAME ReceiveFrame()
		{
			return InboundGet();
		}

		protected void FreeAllQueues()
		{
			_InboundQ.Clear();
			_OutboundQ.Clear();
		}



		public abstract INetInfo GetNetInfo(ushort nodeAddr);
    public abstract NETWORK_ID GetNetworkType();
		public abstract uint GetMaxPayload(ushort nodeAddress);
		public abstract GUID_BLOCK_TYPE GetGuidForNode(ushort nodeAddress);

    protected int InboundCount
    {
      get
      {
				int count;
				// Read under the same lock as the puts and gets so the count matches a consistent
				// queue state.
				lock( _InboundQ.SyncRoot )
				{
					count = _InboundQ.Count;
				}
        return count;
      }
    }

    protected virtual void InboundPut(IQFRAME Frame)
    {
      if (_Stopping)
      	return;
      
			lock( _InboundQ.SyncRoot )
			{
				_InboundQ.Enqueue(Frame);
			}
    }

    /// <summary>
    /// Returns null on an empty queue instead of blocking, so callers must poll and check for null.
    /// </summary>
    protected virtual IQFRAME InboundGet()
    {
			IQFRAME rFrame;

			lock( _InboundQ.SyncRoot )
			{
				// The check and the dequeue share one lock, so another thread cannot empty the
				// queue in between and make Dequeue throw InvalidOperationException.
				if ( _InboundQ.Count > 0 )
				{
					rFrame = (IQFRAME) _InboundQ.Dequeue();
					return rFrame;
				}
			}

			return null;
    }


    protected int OutboundCount
    {
      get
      {
				int count;
				lock( _OutboundQ.SyncRoot )
				{
					count = _OutboundQ.Count;
				}
				return count;
      }
    }

    protected virtual void OutboundPut(IQFRAME Frame)
    {
      if (_Stopping)
        return;
      
			lock( _OutboundQ.SyncRoot )
			{
	      _OutboundQ.Enqueue(Frame);
			}
    }

    /// <summary>
    /// Same non-blocking rule as InboundGet: null means nothing is waiting to be sent.
    /// </summary>
    protected virtual IQFRAME OutboundGet()
    {
      IQFRAME rFrame;
			lock( _OutboundQ.SyncRoot )
			{
				if ( _OutboundQ.Count > 0 )
				{
					rFrame = (IQFRAME) _OutboundQ.Dequeue();
					return rFrame;
				}
			}

			return null;
    }


		public abstract void SetDeviceNoOffline(bool enabled);

	}
}

/*
 * Keeps the latest frame per parameter id and a list of error texts, both fed by Parse. Response
 * and Event frames overwrite the stored frame for their id, Error frames append a text entry, and
 * Query and Set frames are ignored. GetParameter returns null for an id never seen.
 */
using System;
using System.Collections.Generic;

namespace syvelin.Eden
{
  public interface IEdenLogicController
  {
    IFrame        GetParameter(uint parameterId);
    List<string>  messages { get; }
    void          Parse(IFrame iFrame);
    void          ClearAllParameters();
    void          ClearAllMessages();
  }

  public class EdenLogicController : IEdenLogicController
  {
    TcpClientEve.Client       m_eve;
    Dictionary<uint, IFrame>  m_parameters  = new Dictionary<uint, IFrame>();
    List<string>              m_messages    = new List<string>();

    public EdenLogicController(TcpClientEve.Client oEve)
    {
      m_eve = oEve;
    }

    public List<string> messages { get { return m_messages; } }

    public IFrame GetParameter(uint parameterId)
    {
      IFrame iFrame;
      return m_parameters.TryGetValue(parameterId, out iFrame) ? iFrame : null;
    }
    public void Parse(IFrame iFrame)
    {
      switch(iFrame.scope)
      {
        case EProtocolDataFrameScope.Response:
        case EProtocolDataFrameScope.Event:   { m_parameters[iFrame.parameterID] = iFrame; }break;
        // Builds the entry from the id and the payload text, e.g. "42:bad value".
        case EProtocolDataFrameScope.Error:   { m_messages.Add(iFrame.parameterID + ":" + iFrame.GetAsString()); }break;
      }
    }
    public void ClearAllParameters()
    {
      m_parameters.Clear();
    }
    public void ClearAllMessages()
    {
      m_messages.Clear();
    }
  }
}

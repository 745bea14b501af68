// Stand-in: the listening side of the application server. It speaks the net.tcp framing of
// NetTcpBinding(SecurityMode.None) with the binary session encoding, and hands each request to
// the operation of ServiceReference.IKNmPacirWCF whose Action it names.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Runtime.Serialization;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.Threading.Tasks;
using System.Xml;
using KNmPacirBD.ServiceReference;

namespace KNmPacirServer
{
	/// <summary>
	/// Listens on 127.0.0.1 at one port. Each connection gets its own ServicioKNmPacir; the
	/// providers and their parameters belong to the listener, so they outlive a reconnect.
	/// </summary>
	public class ServidorKNmPacir
	{
		private const string Espacio = "http://kactus";

		private readonly int puerto;

		private readonly Dictionary<string, List<object[]>> proveedores = new Dictionary<string, List<object[]>>();

		private readonly Dictionary<string, object> parametros = new Dictionary<string, object>();

		private readonly List<TcpClient> conexiones = new List<TcpClient>();

		private readonly BufferManager buffers = BufferManager.CreateBufferManager(0, 65536);

		private TcpListener escucha;

		public ServidorKNmPacir(int puerto)
		{
			this.puerto = puerto;
		}

		/// <summary>
		/// Starts listening; it can be called again after Detener on the same port.
		/// </summary>
		public void Iniciar()
		{
			TcpListener actual = new TcpListener(IPAddress.Loopback, puerto);
			actual.Start();
			escucha = actual;
			Task.Run(() => Aceptar(actual));
		}

		/// <summary>
		/// Stops listening and drops every open connection.
		/// </summary>
		public void Detener()
		{
			escucha.Stop();
			lock (conexiones)
			{
				foreach (TcpClient conexion in conexiones)
				{
					conexion.Close();
				}
				conexiones.Clear();
			}
		}

		private void Aceptar(TcpListener actual)
		{
			try
			{
				while (true)
				{
					TcpClient conexion = actual.AcceptTcpClient();
					lock (conexiones)
					{
						conexiones.Add(conexion);
					}
					Task.Run(() => Atender(conexion));
				}
			}
			catch (Exception)
			{
				// Detener closed the listener.
			}
		}

		private void Atender(TcpClient conexion)
		{
			ServicioKNmPacir servicio = new ServicioKNmPacir(proveedores, parametros);
			MessageEncoder codificador = new BinaryMessageEncodingBindingElement().CreateMessageEncoderFactory().CreateSessionEncoder();
			try
			{
				using (conexion)
				{
					Stream red = conexion.GetStream();
					LeerPreambulo(red);
					red.WriteByte(0x0B);
					int registro;
					while ((registro = red.ReadByte()) == 0x06)
					{
						Message peticion = codificador.ReadMessage(new ArraySegment<byte>(Leer(red, LeerTamano(red))), buffers);
						ArraySegment<byte> datos = codificador.WriteMessage(Despachar(servicio, peticion), int.MaxValue, buffers);
						red.WriteByte(0x06);
						EscribirTamano(red, datos.Count);
						red.Write(datos.Array, datos.Offset, datos.Count);
						buffers.ReturnBuffer(datos.Array);
					}
					if (registro == 0x07)
					{
						red.WriteByte(0x07);
					}
				}
			}
			catch (Exception)
			{
				// The client or Detener dropped the connection.
			}
			lock (conexiones)
			{
				conexiones.Remove(conexion);
			}
		}

		/// <summary>
		/// Reads the version, mode, via and encoding records up to the preamble's end (0x0C).
		/// </summary>
		private static void LeerPreambulo(Stream red)
		{
			int registro;
			while ((registro = red.ReadByte()) != 0x0C)
			{
				switch (registro)
				{
					case 0x00:
						Leer(red, 2);
						break;
					case 0x01:
					case 0x03:
						Leer(red, 1);
						break;
					case 0x02:
						Leer(red, LeerTamano(red));
						break;
					default:
						throw new IOException("Registro de preambulo no soportado: " + registro);
				}
			}
		}

		private static byte[] Leer(Stream red, int cantidad)
		{
			byte[] datos = new byte[cantidad];
			red.ReadExactly(datos);
			return datos;
		}

		/// <summary>
		/// A size: 7 bits a byte, low bits first, high bit set while more bytes follow.
		/// </summary>
		private static int LeerTamano(Stream red)
		{
			int tamano = 0;
			for (int desplazamiento = 0; ; desplazamiento += 7)
			{
				int byteLeido = Leer(red, 1)[0];
				tamano |= (byteLeido & 0x7F) << desplazamiento;
				if ((byteLeido & 0x80) == 0)
				{
					return tamano;
				}
			}
		}

		private static void EscribirTamano(Stream red, int tamano)
		{
			for (; tamano >= 0x80; tamano >>= 7)
			{
				red.WriteByte((byte)(tamano | 0x80));
			}
			red.WriteByte((byte)tamano);
		}

		/// <summary>
		/// Calls the operation that the request's Action names, with the in and ref parameters of
		/// its body, and builds its reply, or a fault when the operation throws a FaultException.
		/// </summary>
		private Message Despachar(ServicioKNmPacir servicio, Message peticion)
		{
			MethodInfo metodo = typeof(IKNmPacirWCF).GetMethods().First(m => m.GetCustomAttribute<OperationContractAttribute>().Action == peticion.Headers.Action);
			string accion = metodo.GetCustomAttribute<OperationContractAttribute>().ReplyAction;
			ParameterInfo[] parametrosMetodo = metodo.GetParameters();
			object[] argumentos = new object[parametrosMetodo.Length];
			XmlDictionaryReader lector = peticion.GetReaderAtBodyContents();
			lector.ReadStartElement(metodo.Name, Espacio);
			while (lector.IsStartElement())
			{
				ParameterInfo parametro = parametrosMetodo.First(p => p.Name == lector.LocalName);
				argumentos[parametro.Position] = Serializador(parametro.Name, Tipo(parametro.ParameterType)).ReadObject(lector);
			}
			Message respuesta;
			try
			{
				if (!servicio.Sesion && metodo.Name != nameof(IKNmPacirWCF.ProgramLogin))
				{
					throw new FaultException("Sesion no iniciada");
				}
				object resultado;
				lock (proveedores)
				{
					resultado = metodo.Invoke(servicio, BindingFlags.DoNotWrapExceptions, null, argumentos, null);
				}
				respuesta = Message.CreateMessage(peticion.Version, accion, new CuerpoRespuesta(metodo, resultado, argumentos));
			}
			catch (FaultException ex)
			{
				respuesta = Message.CreateMessage(peticion.Version, new FaultCode("Sender"), ex.Message, accion);
			}
			respuesta.Headers.RelatesTo = peticion.Headers.MessageId;
			return respuesta;
		}

		private static Type Tipo(Type tipo)
		{
			return tipo.IsByRef ? tipo.GetElementType() : tipo;
		}

		private static DataContractSerializer Serializador(string nombre, Type tipo)
		{
			return new DataContractSerializer(tipo, nombre, Espacio, new[] { typeof(object[]) });
		}

		/// <summary>
		/// The reply body: &lt;OpResponse&gt; with &lt;OpResult&gt; unless void, then the ref and
		/// out parameters in order.
		/// </summary>
		private class CuerpoRespuesta : BodyWriter
		{
			private readonly MethodInfo metodo;

			private readonly object resultado;

			private readonly object[] argumentos;

			public CuerpoRespuesta(MethodInfo metodo, object resultado, object[] argumentos) : base(true)
			{
				this.metodo = metodo;
				this.resultado = resultado;
				this.argumentos = argumentos;
			}

			protected override void OnWriteBodyContents(XmlDictionaryWriter escritor)
			{
				escritor.WriteStartElement(metodo.Name + "Response", Espacio);
				if (metodo.ReturnType != typeof(void))
				{
					Serializador(metodo.Name + "Result", metodo.ReturnType).WriteObject(escritor, resultado);
				}
				foreach (ParameterInfo parametro in metodo.GetParameters().Where(p => p.ParameterType.IsByRef))
				{
					Serializador(parametro.Name, Tipo(parametro.ParameterType)).WriteObject(escritor, argumentos[parametro.Position]);
				}
				escritor.WriteEndElement();
			}
		}
	}
}

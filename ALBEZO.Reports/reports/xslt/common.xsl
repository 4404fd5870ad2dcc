<?xml version="1.0" encoding="utf-8"?>
<!-- What every report page shares: the page around the report's body (mode "body" of each
     report's style sheet), its title and period, the report header and footer of the report
     layout options (lines, logo), and the invoice's customer and bill blocks. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
  <xsl:output method="html" indent="yes"/>

  <xsl:template match="/Report">
    <html>
      <head>
        <title><xsl:value-of select="@Type"/></title>
        <link rel="stylesheet" type="text/css" href="style.css"/>
      </head>
      <body>
        <xsl:apply-templates select="reportheader"/>
        <h1><xsl:value-of select="@Type"/></h1>
        <p class="period"><xsl:value-of select="HeaderInfo/Date/From"/> - <xsl:value-of select="HeaderInfo/Date/To"/></p>
        <xsl:apply-templates select="." mode="body"/>
        <xsl:apply-templates select="reportfooter"/>
      </body>
    </html>
  </xsl:template>

  <xsl:template match="reportheader|reportfooter">
    <div class="{name()}">
      <xsl:if test="image">
        <div align="{image/align}"><img src="{image/path}" alt=""/></div>
      </xsl:if>
      <div align="{align}">
        <xsl:for-each select="line"><xsl:value-of select="."/><br/></xsl:for-each>
      </div>
    </div>
  </xsl:template>

  <!-- A table of rows (each its date in @Value, then its elements as columns, named by the
       first row's), and the subtotal where one is given. -->
  <xsl:template name="rows">
    <xsl:param name="rows"/>
    <xsl:param name="subtotal"/>
    <table>
      <tr><th>Date</th><xsl:for-each select="$rows[1]/*"><th><xsl:value-of select="local-name()"/></th></xsl:for-each></tr>
      <xsl:for-each select="$rows">
        <tr><td><xsl:value-of select="@Value"/></td><xsl:for-each select="*"><td><xsl:value-of select="."/></td></xsl:for-each></tr>
      </xsl:for-each>
      <xsl:if test="$subtotal">
        <tr class="subtotal"><td>Subtotal</td><td colspan="{count($rows[1]/*)}" class="num"><xsl:value-of select="$subtotal"/></td></tr>
      </xsl:if>
    </table>
  </xsl:template>

  <xsl:template name="invoice-head">
    <table class="invoicehead">
      <tr><td>Invoice #</td><td><xsl:value-of select="HeaderInfo/InvoiceNumber"/></td></tr>
      <tr><td>Date</td><td><xsl:value-of select="HeaderInfo/CurrentDate"/></td></tr>
      <xsl:if test="HeaderInfo/Terms"><tr><td>Terms</td><td><xsl:value-of select="HeaderInfo/Terms"/></td></tr></xsl:if>
    </table>
  </xsl:template>

  <xsl:template name="customer">
    <div class="customer">
      <b><xsl:value-of select="Name"/></b><br/>
      <xsl:for-each select="Address|Country"><xsl:value-of select="."/><br/></xsl:for-each>
      <xsl:if test="Phone">Phone: <xsl:value-of select="Phone"/><br/></xsl:if>
      <xsl:if test="Fax">Fax: <xsl:value-of select="Fax"/><br/></xsl:if>
    </div>
  </xsl:template>

  <xsl:template match="BillInfo">
    <table class="bill">
      <tr><td>Subtotal</td><td class="num"><xsl:value-of select="Subtotal"/></td></tr>
      <xsl:for-each select="Tax|Tax2">
        <tr><td><xsl:value-of select="TaxName|Tax2Name"/> (<xsl:value-of select="Percent"/>%)</td><td class="num"><xsl:value-of select="Value"/></td></tr>
      </xsl:for-each>
      <tr class="total"><td>Total</td><td class="num"><xsl:value-of select="TotalToBill"/></td></tr>
    </table>
  </xsl:template>
</xsl:stylesheet>

<?xml version="1.0" encoding="utf-8"?>
<!-- The summary invoice: its number and date, per customer its details and expenses, per
     project the billable hours and amounts by task, category or day ($group) with the
     project's subtotal, then the bill. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
  <xsl:include href="common.xsl"/>

  <xsl:template match="Report" mode="body">
    <xsl:call-template name="invoice-head"/>
    <xsl:for-each select="Customer">
      <xsl:call-template name="customer"/>
      <xsl:if test="CustomerExpenses">
        <h3>Customer expenses</h3>
        <xsl:call-template name="rows"><xsl:with-param name="rows" select="CustomerExpenses"/></xsl:call-template>
      </xsl:if>
      <xsl:for-each select="Project">
        <h3><xsl:value-of select="@Name"/></h3>
        <xsl:if test="ProjectExpenses|TaskExpenses">
          <xsl:call-template name="rows"><xsl:with-param name="rows" select="ProjectExpenses|TaskExpenses"/></xsl:call-template>
        </xsl:if>
        <table>
          <tr><th><xsl:value-of select="$group"/></th><th>Hours</th><th>Amount</th></tr>
          <xsl:for-each select="Task|Category|Date">
            <tr><td><xsl:value-of select="@Name|@Value"/></td><td class="num"><xsl:value-of select="@Hours"/></td><td class="num"><xsl:value-of select="@Amount"/></td></tr>
          </xsl:for-each>
          <tr class="subtotal"><td>Subtotal</td><td class="num"><xsl:value-of select="SubTotal/@Hours"/></td><td class="num"><xsl:value-of select="SubTotal/@Amount"/></td></tr>
        </table>
      </xsl:for-each>
    </xsl:for-each>
    <xsl:apply-templates select="BillInfo"/>
  </xsl:template>
</xsl:stylesheet>
